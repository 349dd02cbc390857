using UnityEngine;
using Melmeria.Crankrod;

/// <summary>
/// BoutonPlayPause
/// Date : 2020/04
/// Version 1 :
/// Script making the Pause and Play button works
/// </summary>
public class BoutonPlayPause : MonoBehaviour
{
    public GameObject Pause, Play;
    public CrankRod BM;

    // Start is called before the first frame update
    void Start()
    {
        Play.SetActive(false);
        Pause.SetActive(true);
    }

    /// <summary>
    /// Any collider entering toggles the state, and the visible icon is what records it.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        
        if(Pause.activeSelf)
        {
            Play.SetActive(true);
            Pause.SetActive(false);
            BM.IsStoped = true;

        }

        else
        {
            Play.SetActive(false);
            Pause.SetActive(true);
            BM.IsStoped = false;

        }
    }

    // Update is called once per frame
    void Update()
    {
        // Brings IsStoped back in line with the visible icon every frame, so a value set elsewhere
        // is overridden.
        if(Pause.activeSelf && BM.IsStoped)
        {
            BM.IsStoped = false;
        }

        else if(Play.activeSelf && !BM.IsStoped)
        {
            BM.IsStoped = true;
        }
    }
}
