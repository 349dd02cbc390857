using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class elementColor : MonoBehaviour {

    public Color couleur = new Color(1f,1f,1f,1f);

	// Use this for initialization
	void Start () {
        // Each component that is present gets the color. A text object gets face and glow on its
        // font material, and emission too where it has a renderer.
        if (GetComponent<Renderer>() != null)
            GetComponent<Renderer>().material.SetColor("_EmissionColor", couleur);
        if (GetComponent<Image>() != null)
            GetComponent<Image>().color = couleur;
        if (GetComponent<TMP_Text>() != null)
        {
            GetComponent<TMP_Text>().fontMaterial.SetColor("_FaceColor", couleur);
            GetComponent<TMP_Text>().fontMaterial.SetColor("_GlowColor", couleur);
        }
    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
