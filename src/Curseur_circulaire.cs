using UnityEngine;
using UnityEngine.UI;
using Melmeria.Crankrod;

/// <summary>
/// Curseur_circulaire
/// Date : 2020/04
/// Version 1 :
/// Script assigned to the input coming out of the object to put the angle right
/// </summary>
public class Curseur_circulaire : MonoBehaviour
{
    public CrankRod BielleManivelle;
    public BM BMchoix;

    //Variables d'objet
    public GameObject Btn;
    public GameObject Curseur;

    //Variable locale
    private float curseurProgression;
    private Image curseurImage;
    private float arondisAngle;
    private GameObject textPro;

    public int limiteDAngle = 5;

    public enum BM
    {
        Bielle,
        Manivelle
    }
    public float GetValue()
    {
        return arondisAngle;
    }
    
    /// <summary>
    /// Start this instance.
    /// </summary>
    void Start()
    {
        // Needs a child named texte with a TMP_Text component.
        textPro = transform.Find("texte").gameObject;
        curseurImage = Curseur.GetComponent<Image>();

        curseurProgression = 0;
    }

    /// <summary>
    ///  Update is called once per frame
    /// </summary>
    void Update()
    {
        // Raised to at least 1 so the modulo below never uses zero.
        if(limiteDAngle < 1)
        {
            limiteDAngle = 1;
        }
        //SI multiple de 5 (+soucie degré)
        if (Mathf.Round(Btn.transform.localRotation.eulerAngles.z) % limiteDAngle == 0)
        {
            // Only updates when the dial, rounded to whole degrees, is on a multiple of
            // limiteDAngle. Between multiples the last value is kept.
            curseurProgression = Btn.transform.localRotation.eulerAngles.z / 360;
            
            if(curseurProgression>1)
            {
                curseurProgression = 0;
            }
            if(curseurProgression<0)
            {
                curseurProgression = 1;
            }

            curseurImage.fillAmount = curseurProgression;

            // GetValue returns this, so a dial moving from 45 to 47 degrees with a step of 5 still
            // reports 45.
            arondisAngle = Mathf.Round(Btn.transform.localRotation.eulerAngles.z);

            textPro.GetComponent<TMPro.TMP_Text>().text = "Angle : " + arondisAngle.ToString() + "°";
            
        }

    }
}
