/*
 * Spins the object at a random speed on each axis while it is not grabbed. Start picks a factor
 * from 0.5 to 1 for each axis and turns the object by it once. Update scales the factors by Speed
 * and frame time.
 */
using UnityEngine;

public class randomRotation : MonoBehaviour
{
    public float Speed = 20f;
    public bool RotateOnX = true;
    public bool RotateOnY = true;
    public bool RotateOnZ = true;

    private Vector3 rotFactor;
    private Vector3 rotvalue;

    public void ResetRotation()
    {
        transform.rotation = Quaternion.identity;
    }


    // Use this for initialization
    void Start()
    {
        rotFactor = new Vector3(Random.Range(0.5f, 1f), Random.Range(0.5f, 1f), Random.Range(0.5f, 1f));
        transform.Rotate(rotFactor);
    }

    // Update is called once per frame
    void Update()
    {
        if (GetComponent<InteractiblePart>().IsGrabed== false)
        {
            // A cleared axis stays zero even if its flag is set again, since the factors are
            // chosen only in Start.
            if (!RotateOnX)
                rotFactor.x = 0f;
            if (!RotateOnY)
                rotFactor.y = 0f;
            if (!RotateOnZ)
                rotFactor.z = 0f;

            // Speed 20 with a factor of 0.75 gives 15 degrees a second on that axis.
            rotvalue = rotFactor * Speed;
            transform.Rotate(rotvalue * Time.deltaTime);
        }

    }
}
