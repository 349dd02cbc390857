/*
 * Lets a controller's hand collider handle one object at a time: OnTriggerEnter picks it and keeps
 * it in m_other until it is released. On each frame, Update acts on that object according to its
 * tag. Grabbable objects are reparented to the hand while the trigger is held, sliders follow the
 * hand along their local x, and rotable objects follow the controller's roll. The release paths
 * put back the parent saved in OriginalParent and clear m_other, which frees the hand for the next
 * contact. Start must find the tracked controller on the parent before Update reads its trigger.
 */
using UnityEngine;
using Melmeria;
using Valve.VR;

public class CatchMe : MonoBehaviour
{
    private SteamVR_TrackedController SteamVR_TrackedControllerScript;
    public bool SliderGrabed = false;
    private bool IdGrabber = false;
    Vector3 positionSlider;
    float positionSliderX;
    int deltaRotationAngleZ;
    Quaternion DeltaAngles;
    Vector3 deltaPos;
    Transform OriginalParent;
    Collider m_other;
    SteamVR_TrackedObject.EIndex controllerIndex; 

    // Use this for initialization
    void Start()
    {
        SteamVR_TrackedControllerScript = transform.parent.GetComponent<SteamVR_TrackedController>();

    }

    public void Vibre(ushort value)
    {
        // The pulse goes to the device of the tracked object on the parent and lasts for the given
        // value.
        controllerIndex =  transform.parent.GetComponent<SteamVR_TrackedObject>().index;
        SteamVR_Controller.Input((int) controllerIndex).TriggerHapticPulse(value, EVRButtonId.k_EButton_Axis0);
    }

    void calculDeltaAngleZ(Collider other)
    {
        // Saves the object's roll plus the controller's roll, each cut to whole degrees. Update
        // adds this to the negated controller roll, so the object keeps its angle relative to the
        // hand. With the object at 30 and the controller at 10, this gives 40; turning the
        // controller to 25 then gives -25 + 40 = 15.
        deltaRotationAngleZ = (int)other.transform.localEulerAngles.z + (int)transform.parent.localEulerAngles.z;
    }


    void calculDeltaPos(Collider other)
    {
        deltaPos = transform.position - other.transform.position;
    }


    void Update()
    {
        // With nothing touched or held, there is nothing to do.
        if (m_other == null)
            return;

        if (m_other.CompareTag(Constants.Tag_Grabbable))
        {
            // Parents are compared by name, so the object is reparented once, not again on every
            // held frame. An object at the scene's root has no parent yet.
            if (SteamVR_TrackedControllerScript.triggerPressed && (m_other.transform.parent == null || m_other.transform.parent.name != transform.name))
            {
                // The parent is saved again at grab time, so the release puts back the parent the
                // object had at that moment.
                OriginalParent = m_other.transform.parent;
                m_other.transform.SetParent(transform);
                if (m_other.GetComponent<InteractiblePart>() != null)
                {
                    m_other.GetComponent<InteractiblePart>().IsGrabed = true;
                }
            }

            //Release
            if (!SteamVR_TrackedControllerScript.triggerPressed)
            {
                calculDeltaPos(m_other);
                // Only an object that is still a child of this hand is released, and the null test
                // covers objects at the root.
                if ((m_other.transform.parent != null) && m_other.transform.parent.name == transform.name)
                {
                    m_other.transform.SetParent(OriginalParent);
                    if (m_other.GetComponent<InteractiblePart>() != null)
                    {
                        m_other.GetComponent<InteractiblePart>().IsGrabed = false;
                    }

                    // m_other is cleared only after a real release, which lets the next
                    // OnTriggerEnter take a new object.
                    m_other = null;
                }
            }

        }
        else if (m_other.CompareTag(Constants.Tag_Slidable))
        {
            // Snaps the slider to the hand, then keeps only its local x on the rail. It stays held
            // even after leaving the trigger, because OnTriggerExit ignores Slidable while the
            // trigger holds it.
            if (SteamVR_TrackedControllerScript.triggerPressed)
            {
                m_other.transform.position = transform.position;
                m_other.transform.localPosition = new Vector3(m_other.transform.localPosition.x, 0f, 0.0075f);
                SliderGrabed = true;
            }

            if (!SteamVR_TrackedControllerScript.triggerPressed && SliderGrabed)
            {
                SliderGrabed = false;
                m_other = null;
            }

        }
        else if (m_other.CompareTag(Constants.Tag_Rotable))
        {
            // The target angle is the negated controller roll plus the offset taken at grab. It
            // wraps by one turn. Example: 370 becomes 10, and -5 becomes 355.
            if (SteamVR_TrackedControllerScript.triggerPressed)
            {
                int parentAngle = -(int)transform.parent.localEulerAngles.z;
                float angleZ = parentAngle + deltaRotationAngleZ;

                if (angleZ > 359)
                    angleZ -= 360;
                if (angleZ < 0)
                    angleZ += 360;
                m_other.transform.localEulerAngles = new Vector3(0f, 0f, angleZ);
            }
            else
            {
                // While the trigger is up, the offset is taken again on each frame, so pressing
                // the trigger starts the rotation from the current angle with no jump.
                calculDeltaAngleZ(m_other);
            }

        }
        else
        {
            // Any other tag is dropped back to its saved parent on the next frame, so only the
            // three known tags are ever held.
            m_other.transform.SetParent(OriginalParent);
            m_other = null;
        }


    }

    private void OnTriggerEnter(Collider other)
    {
        // Contacts are ignored while an object is already held or touched, which keeps the hand to
        // one object.
        if (m_other != null)
            return;


        m_other = other;
        OriginalParent = m_other.transform.parent;

        if (other.CompareTag(Constants.Tag_Rotable))
        {
            // The roll offset is taken at contact, so a trigger press in the same frame does not
            // snap the object.
            calculDeltaAngleZ(other);
        }



        if (other.CompareTag(Constants.Tag_Grabbable))
        {
            // Grabbable and slidable objects pulse on contact; rotable objects do not.
            Vibre(Constants.VibrationTime_Max);
        }
        if (other.CompareTag(Constants.Tag_Slidable))
        {
            Vibre(Constants.VibrationTime_Max);
        }


    }

    private void OnTriggerExit(Collider other)
    {
        // Only leaving the current object matters; exits from other colliders are ignored.
        if (m_other != other)
            return;

        // A slider only touched, without the trigger, is let go.
        if (other.CompareTag(Constants.Tag_Slidable) && (SliderGrabed || SteamVR_TrackedControllerScript.triggerPressed))
            return;

        if (m_other.GetComponent<InteractiblePart>() != null)
        {
            m_other.GetComponent<InteractiblePart>().IsGrabed = false;
        }

        m_other.transform.SetParent(OriginalParent);
        m_other = null;
    }


}
