/*
 * Keeps this object halfway between A and B, plus offset: once in Start, then in every LateUpdate
 * after A and B have moved.
 */
using UnityEngine;

public class MidPointBetweenObjects : MonoBehaviour
{
    public GameObject A;
    public GameObject B;
    public Vector3 offset;

    void Start()
    {
        gameObject.transform.position = A.transform.position + (B.transform.position - A.transform.position) / 2 + offset;
    }

    void LateUpdate()
    {
        gameObject.transform.position = A.transform.position + (B.transform.position - A.transform.position) / 2 + offset;

    }
}
