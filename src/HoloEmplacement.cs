/*
 * A slot that waits for one specific InteractiblePart, LinkedElement. While that part overlaps the
 * trigger and is not held, each physics step snaps it to the slot's position, resets its local
 * rotation, sets IsUsed and shows ElementOk. Grabbing it inside the slot, or moving it out, clears
 * IsUsed and shows NoElement. ScrewNut reads IsUsed to decide its constraints. With
 * ApplyOnChildren, the materials go to the child renderers and the slot's own renderer keeps its
 * material.
 */
using UnityEngine;

public class HoloEmplacement : MonoBehaviour
{
    public bool IsUsed = false;
    public InteractiblePart LinkedElement = null;
    public Material ElementOk, NoElement;
    public bool ApplyOnChildren = false;

    private void OnTriggerStay(Collider other)
    {
        // Colliders carrying a different InteractiblePart match neither branch and are ignored.
        if (other.GetComponent<InteractiblePart>() == LinkedElement && !LinkedElement.IsGrabed)
        {
            LinkedElement.transform.position = transform.position;
            LinkedElement.ResetRotation();

            IsUsed = true;
            if (!ApplyOnChildren)
            {
                GetComponent<MeshRenderer>().material = ElementOk;
            }
            else
            {
                // GetComponentsInChildren also returns this object's own renderer, so the check
                // below skips it.
                MeshRenderer[] meshRenderers = GetComponentsInChildren<MeshRenderer>();
                foreach(var m in meshRenderers)
                {
                    if(m != GetComponent<MeshRenderer>())
                    {
                        m.material = ElementOk;
                    }
                }
            }
        }else if(other.GetComponent<InteractiblePart>() == LinkedElement && LinkedElement.IsGrabed && IsUsed)
        {
            // The IsUsed test in the condition makes this swap happen once when the part is
            // grabbed, not on every step it stays inside.
            IsUsed = false;
            if (!ApplyOnChildren)
            {
                GetComponent<MeshRenderer>().material = NoElement;
            }
            else
            {
                MeshRenderer[] meshRenderers = GetComponentsInChildren<MeshRenderer>();
                foreach (var m in meshRenderers)
                {
                    if (m != GetComponent<MeshRenderer>())
                    {
                        m.material = NoElement;
                    }
                }
            }
        }
    }
    /// <summary>
    /// Leaving the trigger frees the slot whether or not the part is held.
    /// </summary>
    private void OnTriggerExit(Collider other)
    {
        if (other.GetComponent<InteractiblePart>() == LinkedElement)
        {
            IsUsed = false;
            if (!ApplyOnChildren)
            {
                GetComponent<MeshRenderer>().material = NoElement;
            }
            else
            {
                MeshRenderer[] meshRenderers = GetComponentsInChildren<MeshRenderer>();
                foreach (var m in meshRenderers)
                {
                    if (m != GetComponent<MeshRenderer>())
                    {
                        m.material = NoElement;
                    }
                }
            }
        }
    }
    void Start()
    {
       // Start only sets the empty-slot material; IsUsed keeps its serialized value.
       if(! ApplyOnChildren)
        {
            GetComponent<MeshRenderer>().material = NoElement;
        }
       else
        {
            MeshRenderer[] meshRenderers = GetComponentsInChildren<MeshRenderer>();
            foreach(var m in meshRenderers)
            {
                if(m != GetComponent<MeshRenderer>() )
                {
                    m.material = NoElement;
                }
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
