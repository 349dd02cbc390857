using UnityEngine;
using TMPro;
public class textColorChange : MonoBehaviour {

    public Color couleur = Color.white;
	// Use this for initialization
	void Start () {
        // Only the face color is set, on this object's own material instance.
        GetComponent<MeshRenderer>().material.SetColor("_FaceColor", couleur);
    }
}
