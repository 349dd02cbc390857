using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class colorChilds : MonoBehaviour {

    public Color couleur = new Color(1f, 1f, 1f, 1f);
    Transform[] childs;

    // Use this for initialization
    void Start () {

        // The results include this object itself. It is skipped by name, so any child with the
        // same name as the root is skipped too.
        childs = GetComponentsInChildren<Transform>();


        foreach (Transform enfant in childs)
        {
            if (enfant.name != gameObject.name)
            {
                if (enfant.GetComponent<Renderer>() != null)
                    enfant.GetComponent<Renderer>().material.SetColor("_EmissionColor", couleur);
                if (enfant.GetComponent<Image>() != null)
                    enfant.GetComponent<Image>().color = couleur;
                // Text objects also get face and glow colors on their font material, which a
                // canvas text has without a renderer.
                if (enfant.GetComponent<TMP_Text>() != null)
                {
                    enfant.GetComponent<TMP_Text>().fontMaterial.SetColor("_FaceColor", couleur);
                    enfant.GetComponent<TMP_Text>().fontMaterial.SetColor("_GlowColor", couleur);
                }
                    
            }
        }
    }
}
