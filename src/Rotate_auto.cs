/*
 * Each frame, turns the object by vitesse degrees about the chosen local axis, or about a fixed
 * tilted axis for toto. The step is taken per frame, not per second, so the spin speed follows the
 * frame rate.
 */
using UnityEngine;

public class Rotate_auto : MonoBehaviour
{
    public enum angle
    {
        x,
        y,
        z,
        toto
    };

    public float vitesse = 1;
    public angle angleSelection = angle.y;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if(angleSelection == angle.x)
        {
            transform.Rotate(Vector3.right, vitesse);
        }
        else if (angleSelection == angle.y)
        {
            transform.Rotate(Vector3.up, vitesse);
        }
        else if (angleSelection == angle.z)
        {
            transform.Rotate(Vector3.forward, vitesse);
        }
        else if(angleSelection == angle.toto)
        {
            transform.Rotate(new Vector3(1f, 0.5f, 0.25f), vitesse);
        }
    }
}
