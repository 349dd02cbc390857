using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class elementColor : MonoBehaviour {

    public Color couleur = new Color(1f,1f,1f,1f);

	// Use this for initialization
	void Start () {
        // Each component that is present gets the color. A text object gets emission, face and
        // glow.
        if (GetComponent<Renderer>() != null)
            GetComponent<Renderer>().material.SetColor("_EmissionColor", couleur);
        if (GetComponent<Image>() != null)
            GetComponent<Image>().color = couleur;
        if (GetComponent<TMP_Text>() != null)
        {
            GetComponent<Renderer>().material.SetColor("_FaceColor", couleur);
            GetComponent<Renderer>().material.SetColor("_GlowColor", couleur);
        }
    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
