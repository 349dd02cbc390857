using UnityEngine;

/// <summary>
/// waitStart
/// Date : 2020/04
/// Version 1 :
/// Script to activate the UI when the S key is released
/// </summary>
public class waitStart : MonoBehaviour
{
    public GameObject ui;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Fires on key release, once per press. The UI is only ever shown here, never hidden.
        if( Input.GetKeyUp(KeyCode.S))
        {
            ui.SetActive(true);
        }
    }
}
