using UnityEngine;

/// <summary>
/// Trigger_Change_Texture
/// Date : 2020/04
/// Version 1 :
/// Script to detect the Rod when it is near the spin of the Crank
/// </summary>
public class Trigger_Change_Texture : MonoBehaviour
{
    public Texture2D Normal;
    public Texture2D Over;

    public Color NormalColor = new Color(0.47f, 1.19f, 1.3f);
    public Color SuccessColor = new Color(0.47f, 1.3f, 0.515f);

    /// <summary>
    /// Seconds the rod must stay inside for the contact to count as a success when it leaves.
    /// </summary>
    public float limitInTrigger = 0.4f;
    /// <summary>
    /// Seconds after the rod leaves before the highlight goes back to normal.
    /// </summary>
    public float limitOutTrigger = 2f;

    private bool startCountInTrigger = false, startCountOutTheTrigger = false;
    private float timeInTrigger, timeOutTheTrigger;
    private bool isActive = false;

    /// <summary>
    /// Rods trigger with the object on what the script is attached
    /// Start to count the time in the trigger and change the texture
    /// </summary>
    /// <param name="other"></param>
    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Bielle")
        {
            // Only the rod restarts the time inside; another collider entering leaves it.
            timeInTrigger = 0f;
            // Accessing material gives this renderer its own instance, so the change affects only
            // this object.
            gameObject.GetComponent<Renderer>().material.mainTexture = Over;
            isActive = true;
            startCountInTrigger = true;
            startCountOutTheTrigger = false;
        }
    }

    /// <summary>
    /// Add the deltaTime to timeInTrigger since it is triggering
    /// </summary>
    /// <param name="other"></param>
    private void OnTriggerStay(Collider other)
    {
        // Counts only while startCountInTrigger is set. OnTriggerEnter sets it and OnTriggerExit
        // clears it.
        if (other.tag == "Bielle" && startCountInTrigger)
        {
            timeInTrigger += Time.deltaTime;
        }
    }
    /// <summary>
    /// Check the time of in the trigger
    /// Change the material and start to count the time when out of the trigger
    /// </summary>
    /// <param name="other"></param>
    private void OnTriggerExit(Collider other)
    {
        if (other.tag == "Bielle")
        {
            startCountInTrigger = false;
            startCountOutTheTrigger = true;
            // Exit always restarts the out timer, so even a successful contact is cleared after
            // limitOutTrigger.
            timeOutTheTrigger = 0f;

            //If the rod was long enought in the trigger
            if (timeInTrigger >= limitInTrigger)
            {
                //Changement de matériaux
                gameObject.GetComponent<Renderer>().material.mainTexture = Over;
                gameObject.GetComponent<Renderer>().material.SetColor("_EmissionColor", SuccessColor);

                isActive = true;
            }
            else
            {
                //Changement de matériaux
                gameObject.GetComponent<Renderer>().material.mainTexture = Normal;
                gameObject.GetComponent<Renderer>().material.SetColor("_EmissionColor", NormalColor);

                isActive = false;
            }
        }
    }

    private void Update()
    {
        if (startCountOutTheTrigger)
        {
            timeOutTheTrigger += Time.deltaTime;

            //Change the textures after out of the trigger wehn the time exceed the limit
            if (timeOutTheTrigger >= limitOutTrigger)
            {
                gameObject.GetComponent<Renderer>().material.mainTexture = Normal;
                gameObject.GetComponent<Renderer>().material.SetColor("_EmissionColor", NormalColor);

                startCountOutTheTrigger = false;
                isActive = false;
            }
        }
    }

    /// <summary>
    /// True from entry until a short contact exits or the out timer runs out.
    /// </summary>
    public bool getStatut()
    {
        return isActive;
    }

}
