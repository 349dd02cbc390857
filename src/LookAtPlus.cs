/*
 * Turns this object to face a target in every LateUpdate, also in edit mode. It then adds a fixed
 * turn so that the chosen local axis, or its opposite when inverser is set, points at the target
 * instead of +z. LateUpdate lets the target finish moving for the frame first.
 */
using UnityEngine;
[ExecuteInEditMode]
public class LookAtPlus : MonoBehaviour
{
    public Transform objectToLook;
    public enum axis { X, Y, Z };
    public axis axe;
    public bool inverser = false;

    void LateUpdate()
    {
        if(objectToLook!=null)
        {
            // LookAt aims local +z at the target; the turns below are multiplied on the right, so
            // they rotate about this object's own axes.
            transform.LookAt(objectToLook);
            Quaternion originalRotation = transform.rotation;
            if (!inverser)
            {
                switch (axe)
                {
                    case axis.X:
                        // Turning -90 degrees about local y brings +x to where +z pointed.
                        transform.rotation = originalRotation * Quaternion.AngleAxis(-90, new Vector3(0f, 1f, 0f));
                        break;

                    case axis.Y:
                        transform.rotation = originalRotation * Quaternion.AngleAxis(90, new Vector3(0f, 1f, 0f)) * Quaternion.AngleAxis(90, new Vector3(0f, 0f, 1f));
                        break;
                    case axis.Z:
                        break;

                    default:
                        break;
                }
            }
            else
            {
                switch (axe)
                {
                    case axis.X:
                        // Turning +90 degrees about y brings -x onto the target direction.
                        transform.rotation = originalRotation * Quaternion.AngleAxis(90, new Vector3(0f, 1f, 0f));
                        break;

                    case axis.Y:
                        transform.rotation = originalRotation * Quaternion.AngleAxis(90, new Vector3(0f, 1f, 0f)) * Quaternion.AngleAxis(-90, new Vector3(0f, 0f, 1f));
                        break;
                    case axis.Z:
                        // A half turn about y makes -z face the target.
                        transform.rotation = originalRotation * Quaternion.AngleAxis(180, new Vector3(0f, 1f, 0f));
                        break;
                    default:
                        break;
                }
            }


        }
    }
}
