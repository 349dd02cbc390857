/*
 * Toggles the Checkbox on the same object whenever a collider named Constants.Name_CatchPoint
 * enters its trigger, then raises OnStateChange so listeners can read the new Checkbox.State.
 */
using UnityEngine;
using Melmeria;
using UnityEngine.Events;

[RequireComponent(typeof(Checkbox))]
public class CheckboxButton : MonoBehaviour
{
    public UnityEvent OnStateChange;
    Checkbox checkbox;

    void Awake()
    {
        checkbox = GetComponent<Checkbox>();
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.name == Constants.Name_CatchPoint)
        {
            if (checkbox.State)
            {
                checkbox.Uncheck();
                OnStateChange.Invoke();
            }
            else
            {
                checkbox.Check();
                OnStateChange.Invoke();
            }
        }
    }
}
