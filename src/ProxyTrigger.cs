/*
 * Forwards trigger events on this child to the FaceUnlock on its parent and passes itself as the
 * source. Only enter checks for the catch point; stay and exit are passed on for any collider.
 */
using UnityEngine;
using Melmeria;

public class ProxyTrigger : MonoBehaviour {


    private void OnTriggerEnter(Collider other)
    {
        if (other.name == Constants.Name_CatchPoint)
        {
            transform.parent.GetComponent<FaceUnlock>().MyOnTriggerEnter(other, gameObject);
        }
    }

    private void OnTriggerStay(Collider other)
    {
        transform.parent.GetComponent<FaceUnlock>().MyOnTriggerStay(other, gameObject);
    }

    private void OnTriggerExit(Collider other)
    {
        transform.parent.GetComponent<FaceUnlock>().MyOnTriggerExit(other, gameObject);
    }


}
