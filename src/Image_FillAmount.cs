/*
 * Drives a radial Image fill from the CrankRod angles each frame. It shows the crank angle, the
 * rod angle, or the rest of a half turn once the two angle images found by name in Start are taken
 * away. LateUpdate reads the angles after that frame's updates, and ExecuteInEditMode lets it run
 * in the editor too.
 */
using Melmeria.Crankrod;
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Image_FillAmount
/// Date : 2020/04
/// Version 1 :
/// Script allowing to do a progress wheel
/// </summary>
[ExecuteInEditMode()]
public class Image_FillAmount : MonoBehaviour
{
    public CrankRod BielleManivelle;
    private Image img;
    public type BM;

    private GameObject anglePointO, anglePointA;
    /// <summary>
    /// Start this instance.
    /// </summary>
    private void Start()
    {
        anglePointO = GameObject.Find("RepresentationAngleO");
        anglePointA = GameObject.Find("RepresentationAngleA");
        img = GetComponent<Image>();
    }

    private int DegresPrecision = 5;

    public enum type
    {
        Manivelle,
        Bielle,
        Troisieme
    }

    private void LateUpdate()
    {

        float crankAngle = BielleManivelle.CrankAngle;
        float rodAngle = BielleManivelle.RodAngle;
        if (BM == type.Manivelle)
        {

            // Example: 270 degrees gives 0.75, drawn as 0.25 filled anticlockwise; 90 degrees
            // gives 0.25 minus 0.01, filled clockwise.
            float crankFill = crankAngle / 360;

            if (crankFill > 0.5f)
            {
                crankFill = 1 - crankFill;
                img.fillClockwise = false;
            }
            else
            {
                crankFill -= 0.01f; //valeur pour pas que ça soit figé à zero
                img.fillClockwise = true;
            }
                img.fillAmount = crankFill;

        }
        else if (BM == type.Bielle)
        {

            // Example: a rod angle of 90 gives 0.25, filled clockwise. A rod angle of 270 gives
            // -0.25, which is made positive below, and the fill direction then keeps its previous
            // value.
            float rodFill = (180 - rodAngle) / 360;
            if (rodFill > 0)
            {
                img.fillClockwise = true;
            }
            if (rodFill > 0.5f)
            {
                img.fillClockwise = false;
            }
            if(rodFill < 0)
            {
                rodFill *= -1f;
            }
            img.fillAmount = rodFill;

        }
        else if(BM == type.Troisieme)
        {
            // Example: fills of 0.25 and 0.1 leave 0.15, drawn in the same direction as the O
            // image.
            float result = 0.5f - anglePointO.GetComponent<Image>().fillAmount - anglePointA.GetComponent<Image>().fillAmount;

            img.fillClockwise = anglePointO.GetComponent<Image>().fillClockwise;
            img.fillAmount = result;
        }
    }
}
