using UnityEngine;
using TMPro;
public class textColorChange : MonoBehaviour {

    public Color couleur = Color.white;
	// Use this for initialization
	void Start () {
        // Only the face color is set, on this text's own font material, which a canvas text has
        // without a renderer.
        GetComponent<TMP_Text>().fontMaterial.SetColor("_FaceColor", couleur);
    }
}
