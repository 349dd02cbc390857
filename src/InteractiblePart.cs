using UnityEngine;

public class InteractiblePart : MonoBehaviour
{
    public bool IsGrabed = false;
    /// <summary>
    /// Clears the local rotation so a snapped part lines up with its slot.
    /// </summary>
    public void ResetRotation()
    {
        transform.localRotation = Quaternion.identity;
    }

   
    void Start()
    {
      
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
