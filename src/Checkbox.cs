/*
 * Shows an on/off state by swapping both the main and emission textures on this object's
 * MeshRenderer material, so the lit and glowing looks agree. Check and Uncheck change the flag and
 * the look together, while Start applies only the unchecked textures.
 */
using UnityEngine;

public class Checkbox : MonoBehaviour
{
    public Texture CheckedTexture, UncheckedTexture;
    [SerializeField] private bool state = false;
    /// <summary>
    /// Read-only from outside; only Check and Uncheck write the flag.
    /// </summary>
    public bool State { get { return state; } }

    public void Check()
    {
        state = true;
        GetComponent<MeshRenderer>().material.SetTexture("_MainTex", CheckedTexture);
        GetComponent<MeshRenderer>().material.SetTexture("_EmissionMap", CheckedTexture);
    }

    public void Uncheck()
    {
        state = false;
        GetComponent<MeshRenderer>().material.SetTexture("_MainTex", UncheckedTexture);
        GetComponent<MeshRenderer>().material.SetTexture("_EmissionMap", UncheckedTexture);
    }

    void Start()
    {
        GetComponent<MeshRenderer>().material.SetTexture("_MainTex", UncheckedTexture);
        GetComponent<MeshRenderer>().material.SetTexture("_EmissionMap", UncheckedTexture);
    }

}
