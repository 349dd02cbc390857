using UnityEngine;

/// <summary>
/// apparitionSurcalque
/// Date : 2022/04
/// Version 1 :
///  Apparition avec grossissement de la courbe dans l'activité surcalque
/// </summary>

public class apparitionSurcalque : MonoBehaviour
{
    public bool firstLaunch = true;

    void Awake()
    {
        firstLaunch = true;

    }

    void OnEnable()
    {
        // Grows only on the first enable after Awake. Later enables show the object at full size
        // straight away.
        if (firstLaunch)
        {
            // Waits half a second, then grows from zero over one second with an elastic ease.
            iTween.ScaleFrom(gameObject, iTween.Hash("scale", Vector3.zero, "delay", 0.5f, "easeType", iTween.EaseType.easeOutElastic, "time", 1));
            firstLaunch = false;
        }

    }
}
