/*
 * Drives a slider on one cube face that a VR controller drags along the face's local Y axis,
 * between 0 at the bottom and 0.618 at rest. The trigger callbacks record the controller's catch
 * point, and Update makes the slider follow it while the trigger is held. When the trigger is
 * released, CleanFace decides what happens. For a real mechanical system, a release near the
 * bottom tweens the slider to 0 and then calls hideElements, which hides the face and activates
 * the system chosen by SystemeMecanique. ValideFace and FailedFace reshow the face with the slider
 * at 0, colour it green or orange and disable its collider.
 */
using System;
using System.Collections;
using UnityEngine;
using Melmeria;

public class FaceUnlock : MonoBehaviour
{
    /// <summary>
    /// Picks which object showSystems activates. Innactive activates none and makes a bottom
    /// release spring back with an orange flash.
    /// </summary>
    public enum systemes
    {
        BielleManivelle,
        VisEcrous,
        Came,
        Innactive
    };

    // Variables
    public Transform sliderElement;
    public Transform sliderBG;

    public GameObject BielleManivelle;
    public GameObject VisEcrous;
    public GameObject Came;

    /// <summary>
    /// Set in MyOnTriggerExit from the trigger state, so the drag continues in Update after the
    /// hand leaves the collider.
    /// </summary>
    private bool isLocked;

    private GameObject srcMovement;
    private SteamVR_TrackedObject.EIndex controllerIndex;
    private Coroutine cr;


    // Propriétés
    public systemes SystemeMecanique;

    private void Update()
    {
        // Angle de dévérouillage de la face T
        if (isLocked)
        {
            // Copies the hand's world position, then zeroes local x and z, so only the height
            // along the face follows the hand.
            sliderElement.position = srcMovement.transform.position;
            sliderElement.localPosition = new Vector3(0, sliderElement.localPosition.y, 0);
        }


        // Bornes
        if (sliderElement.localPosition.y > 0.618)
        {
            // Clamps the slider to [0, 0.618]. 0.618 is the rest height that CleanFace and
            // hideElements return to.
            sliderElement.localPosition = new Vector3(sliderElement.localPosition.x, 0.618f, sliderElement.localPosition.z);
        }

        if (sliderElement.localPosition.y < 0.0f)
        {
            sliderElement.localPosition = new Vector3(sliderElement.localPosition.x, 0.0f, sliderElement.localPosition.z);
        }

        // Pulses every frame while the slider is below 0.1. Once ValideFace or FailedFace disables
        // the collider, the pulse stops.
        if (sliderElement.localPosition.y < 0.1f && sliderElement.GetComponent<BoxCollider>().enabled)
        {
            SteamVR_Controller.Input((int) controllerIndex).TriggerHapticPulse(500);
        }

        if (srcMovement != null)
        {
            // Check if we let the trigger
            var trigger = srcMovement.GetComponentInParent<SteamVR_TrackedController>().triggerPressed;

            // Releasing the trigger ends the drag. CleanFace then moves the slider, and clearing
            // srcMovement stops this check from repeating.
            if (!trigger)
            {
                isLocked = false;
                CleanFace();
                srcMovement = null;
            }
        }
    }

    public void MyOnTriggerEnter(Collider other, GameObject source)
    {
        var triggerState = other.GetComponentInParent<SteamVR_TrackedController>();

        // Only with the trigger still up: stores the controller index used by later pulses and
        // gives a full-strength touch cue.
        if (!triggerState.triggerPressed)
        {
            controllerIndex = other.transform.parent.GetComponent<SteamVR_TrackedObject>().index;
            SteamVR_Controller.Input((int) controllerIndex).TriggerHapticPulse(ushort.MaxValue);
        }
    }

    public void MyOnTriggerExit(Collider other, GameObject source)
    {
        if (other.name == Constants.Name_CatchPoint)
        {
            var trigger = other.GetComponentInParent<SteamVR_TrackedController>();

            // Leaving the catch point with the trigger held keeps isLocked true, so the slider
            // still follows the hand.
            isLocked = trigger.triggerPressed;
            srcMovement = other.gameObject;
        }
    }

    public void MyOnTriggerStay(Collider other, GameObject source)
    {
        if (other.name == Constants.Name_CatchPoint)
        {
            srcMovement = other.gameObject;
            var trigger = other.GetComponentInParent<SteamVR_TrackedController>();

            // Returning here skips CleanFace, so the slider stays wherever the hand holds it.
            if (trigger.triggerPressed)
            {
                sliderElement.position = other.gameObject.transform.position;
                sliderElement.localPosition = new Vector3(0, sliderElement.localPosition.y, 0);
                return;
            }

            CleanFace();
        }
    }

    private void CleanFace()
    {
        // No tween is started when the slider already sits exactly at rest height.
        if (sliderElement.localPosition.y != 0.618f)
        {
            if (SystemeMecanique == systemes.Innactive)
            {
                iTween.MoveTo(sliderElement.gameObject, iTween.Hash("y", 0.618f, "time", 0.5f, "isLocal", true));
                // For example, an Innactive face released at y 0.05 tweens back to 0.618 and turns
                // orange. Any pending light reset is stopped first, so only the latest two-second
                // reset runs.
                if (sliderElement.localPosition.y < 0.1f)
                {
                    sliderElement.GetComponent<CubeLightEffect>().emissive = new Color(1f, 0.208f, 0);
                    if (cr != null)
                    {
                        StopCoroutine(cr);
                        cr = null;
                    }

                    cr = StartCoroutine(reset(2f));
                }
                
            }
            else
            {
                // Below 0.1 the slider snaps to 0 in 0.3 s and then reveals the system; otherwise
                // it returns to 0.618 in 0.5 s.
                if (sliderElement.localPosition.y < 0.1f)
                    iTween.MoveTo(sliderElement.gameObject,
                        iTween.Hash("y", 0, "time", 0.3f, "oncomplete", "hideElements", "oncompletetarget",
                            this.gameObject, "islocal", true));
                else
                    iTween.MoveTo(sliderElement.gameObject, iTween.Hash("y", 0.618f, "time", 0.5f, "isLocal", true));
            }
        }
    }

    IEnumerator reset(float t)
    {
        yield return new WaitForSeconds(t);
        sliderElement.GetComponent<CubeLightEffect>().reset();
    }
    

    public void hideElements()
    {
        // Restores the rest height before deactivating, so the face is closed if it is shown
        // again.
        sliderElement.localPosition = new Vector3(sliderElement.localPosition.x, 0.618f, sliderElement.localPosition.z);
        gameObject.SetActive(false);

        showSystems();
    }

    private void showSystems()
    {
        switch (SystemeMecanique)
        {
            case systemes.BielleManivelle:
                if (BielleManivelle != null) BielleManivelle.SetActive(true);
                break;
            case systemes.VisEcrous:
                if (VisEcrous != null) VisEcrous.SetActive(true);
                break;
            case systemes.Came:
                if (Came != null) Came.SetActive(true);
                break;
            case systemes.Innactive:
                break;
            // Only a value outside the four enum members reaches this throw.
            default: throw new ArgumentOutOfRangeException();
        }
    }

    public void ValideFace()
    {
        transform.gameObject.SetActive(true);

        srcMovement = null;
        // Leaves the slider at the bottom, where Update would pulse each frame if the collider
        // stayed enabled.
        sliderElement.transform.localPosition = Vector3.zero;
        sliderElement.GetComponent<CubeLightEffect>().emissive = new Color(0.192f, 1.0f, 0.264f);

        sliderElement.GetComponent<BoxCollider>().enabled = false;
    }

    public void FailedFace()
    {
        transform.gameObject.SetActive(true);

        srcMovement = null;
        sliderElement.transform.localPosition = Vector3.zero;
        sliderElement.GetComponent<CubeLightEffect>().emissive = new Color(1.0f, 0.208f, 0.0f);

        sliderElement.GetComponent<BoxCollider>().enabled = false;
    }
}
