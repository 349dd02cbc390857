/*
 * Each frame, scrolls the main and emission textures by the object's world x, so the pattern
 * shifts as the object moves.
 */
using UnityEngine;

public class LignePiston : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
            GetComponent<MeshRenderer>().material.SetTextureOffset("_MainTex", new Vector2(transform.position.x,0));
            GetComponent<MeshRenderer>().material.SetTextureOffset("_EmissionMap", new Vector2(transform.position.x, 0));
    }
}
