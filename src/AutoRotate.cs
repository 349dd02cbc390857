/*
 * Spins the object every frame at Speed degrees per second around each enabled local axis, and not
 * around disabled ones.
 */
using UnityEngine;

public class AutoRotate : MonoBehaviour
{
    public float Speed = 5f;
    public bool RotateOnX = true;
    public bool RotateOnY = true;
    public bool RotateOnZ = true;

    private void Update()
    {
        Vector3 rot = Vector3.one * Speed;

        if (!RotateOnX)
        {
            rot.x = 0f;
        }
        if (!RotateOnY)
        {
            rot.y = 0f;
        }
        if (!RotateOnZ)
        {
            rot.z = 0f;
        }

        // Scaling by deltaTime makes Speed a rate per second rather than per frame.
        transform.Rotate(rot * Time.deltaTime);
    }
}
