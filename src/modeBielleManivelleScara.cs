/*
 * Switches between the child objects named "Bielle Manivelle" and "Scara" under this transform.
 * Start activates one of them from StartMode. setBielleManivelle and setScara also set the rod
 * constraint and automatic rotation on BM.
 */
using UnityEngine;
using Melmeria.Crankrod;

public class modeBielleManivelleScara : MonoBehaviour
{
    public enum modes
    {
        BielleManivelle,
        Scara
    }
    /// <summary>
    /// This flag and ModeScara act as one-shot triggers that can be ticked in the inspector. Update
    /// applies them and then clears them.
    /// </summary>
    [SerializeField]
    bool ModeBielleManivelle;
    [SerializeField]
    bool ModeScara;
    public CrankRod BM;
    public modes StartMode = modes.BielleManivelle;
    // Start is called before the first frame update
    void Start()
    {
        // Start only toggles the children and leaves BM's flags as they are.
        if (StartMode == modes.BielleManivelle)
        {
            transform.Find("Bielle Manivelle").gameObject.SetActive(true);
            transform.Find("Scara").gameObject.SetActive(false);
        }
        else if (StartMode == modes.Scara)
        {
            transform.Find("Bielle Manivelle").gameObject.SetActive(false);
            transform.Find("Scara").gameObject.SetActive(true);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (ModeBielleManivelle)
        {
            setBielleManivelle();
        }
        ModeBielleManivelle = false;
        // When both flags are set in the same frame, setScara runs last, so Scara wins.
        if (ModeScara)
        {
            setScara();
        }
        ModeScara = false;
    }

    public void setBielleManivelle()
    {
        transform.Find("Bielle Manivelle").gameObject.SetActive(true);
        transform.Find("Scara").gameObject.SetActive(false);
        BM.IsRodConstrained = true;
        BM.IsRotationAutomatic = true;
    }

    public void setScara()
    {
        transform.Find("Bielle Manivelle").gameObject.SetActive(false);
        transform.Find("Scara").gameObject.SetActive(true);
        BM.IsRodConstrained = false;
        BM.IsRotationAutomatic = false;
    }
}
