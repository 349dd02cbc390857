/*
 * Passes catch-point contact to the BoutonSurCalque on the parent, along with this object, so the
 * parent knows which child was touched.
 */
using UnityEngine;
using Melmeria;

public class BtnProxyTrigger : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        if (other.name == Constants.Name_CatchPoint)
        {
            transform.parent.GetComponent<Melmeria.UI.BoutonSurCalque>().MyOnTriggerEnter(other, gameObject);
        }


    }

}
