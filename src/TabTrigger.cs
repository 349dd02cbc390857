/*
 * When the catch point enters this trigger, sets the linked group's current tab to TabToActive and
 * logs the tab number.
 */
using UnityEngine;
using Melmeria;
using Melmeria.UI;

public class TabTrigger : MonoBehaviour
{
    public InterfaceGroup LinkedGroup;
    public int TabToActive = 1;

    private void OnTriggerEnter(Collider other)
    {
        if (other.name == Constants.Name_CatchPoint)
        {
            print("Touch : " + TabToActive);
            LinkedGroup.CurrentTab = TabToActive;
        }
    }
}
