/*
 * Each physics step finds the controller's Model/body child and, when present, sets its material's
 * main and emission textures to texture and its emission color to white times value.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GaldeVoController : MonoBehaviour
{
	public GameObject controller;
	public Texture texture;
	public float value=1.1f;




	void FixedUpdate()
	{
		if(controller.transform.Find("Model")!= null && controller.transform.Find("Model").transform.Find("body")!=null)
		{
			// sharedMaterial is edited, so every renderer using this material changes too.
			controller.transform.Find("Model").transform.Find("body").GetComponent<MeshRenderer>().sharedMaterial.SetTexture("_MainTex", texture); 
			controller.transform.Find("Model").transform.Find("body").GetComponent<MeshRenderer>().sharedMaterial.EnableKeyword("_EMISSION"); 
			controller.transform.Find("Model").transform.Find("body").GetComponent<MeshRenderer>().sharedMaterial.SetTexture("_EmissionMap", texture); 
			controller.transform.Find("Model").transform.Find("body").GetComponent<MeshRenderer>().sharedMaterial.SetColor("_EmissionColor",Color.white*value); 
		
		}
	}

}
