using System;
using TMPro;
using UnityEngine;

/// <summary>
///     Classe SpreadSheet permettant de gérer les tableaux de données dans la scène de l'espace TD.
/// </summary>
[RequireComponent(typeof(Kinematic))]
public class SpreadSheet : MonoBehaviour
{
    public GameObject Tableau;
    public AngleValue AngleValue;
    public TMP_Text AngleValueText;

    private Kinematic kin;

    private Transform Temp, Theta, Beta, Alpha, Movement, Speed, Acceleration;

    /// <summary>
    ///     Fonction de remplissage de du tableau en entrée avec les valeurs contenues dans "Kinematic"
    /// </summary>
    public void DisplayData()
    {
        kin.UpdateTables(DataUpdateType.SpreadSheet);

        // The table always has eleven rows; each column object must have at least 11 children or
        // GetChild throws.
        for (var i = 0; i < 11; i++)
        {
            // conversion en mm et calcul de la première valeur
            var rodLength = kin.CrankRod.RodLength * 1000;
            var crankLength = kin.CrankRod.CrankLength * 1000;
            var theta = kin.GetThetaTableValueAt(i);
            // Beta comes from cos(2θ) and the square of the crank/rod ratio, both lengths in mm so the
            // ratio is unit-free; with crank equal to rod and θ = 90°, beta is acos(1 - 0.5) = 60°.
            var beta = Mathf.Acos(1 - crankLength * crankLength / (4 * rodLength * rodLength) * (1 - Mathf.Cos(2 * theta)));

            // Calcul en degré (pour le moment)
            var thetaValue = Mathf.Rad2Deg * kin.GetThetaTableValueAt(i);
            var betaValue = beta * Mathf.Rad2Deg;
            // The three angles of the triangle add up to 180 degrees, so the third is derived from
            // the other two.
            var alphaValue = 180 - thetaValue - betaValue;

            // Cas particulier "Radian"
            if (AngleValue == AngleValue.radian)
            {
                // Multiplying by Deg2Rad turns the degree values back into radians, so 90
                // becomes about 1.5708.
                thetaValue *= Mathf.Deg2Rad;
                betaValue *= Mathf.Deg2Rad;
                alphaValue *= Mathf.Deg2Rad;
            }

            // Times and kinematic values keep two decimals, while angles keep one.
            Temp.transform.GetChild(i).GetComponent<TMP_Text>().text = Math.Round(kin.GetTimeTableValueAt(i), 2).ToString();
            Theta.transform.GetChild(i).GetComponent<TMP_Text>().text = Math.Round(thetaValue, 1).ToString();
            Beta.transform.GetChild(i).GetComponent<TMP_Text>().text = Math.Round(betaValue, 1).ToString();
            Alpha.transform.GetChild(i).GetComponent<TMP_Text>().text = Math.Round(alphaValue, 1).ToString();

            Movement.transform.GetChild(i).GetComponent<TMP_Text>().text = Math.Round(kin.GetMovementTableValueAt(i), 2).ToString();
            Speed.transform.GetChild(i).GetComponent<TMP_Text>().text = Math.Round(kin.GetSpeedTableValueAt(i), 2).ToString();
            Acceleration.transform.GetChild(i).GetComponent<TMP_Text>().text = Math.Round(kin.GetAccelerationTableValueAt(i), 2).ToString();
        }
    }


    private void Awake()
    {
        kin = GetComponent<Kinematic>();
        // The children of Tableau must be in this order: time, theta, beta, alpha, movement,
        // speed, acceleration.
        Temp = Tableau.transform.GetChild(0);
        Theta = Tableau.transform.GetChild(1);
        Beta = Tableau.transform.GetChild(2);
        Alpha = Tableau.transform.GetChild(3);
        Movement = Tableau.transform.GetChild(4);
        Speed = Tableau.transform.GetChild(5);
        Acceleration = Tableau.transform.GetChild(6);
    }

    private void OnEnable()
    {
        // DisplayData needs the references set in Awake, which runs before OnEnable.
        if (gameObject.activeInHierarchy) DisplayData();
    }

    private void Start()
    {
        SetDeg();
    }

    public void SwitchAngleType()
    {
        if (AngleValue == AngleValue.degre)
            SetRad();
        else if (AngleValue == AngleValue.radian) SetDeg();
    }

    public void SetDeg()
    {
        AngleValue = AngleValue.degre;
        AngleValueText.text = "angles (Deg)";
        DisplayData();
    }

    public void SetRad()
    {
        AngleValue = AngleValue.radian;
        AngleValueText.text = "angles (Rad)";
        DisplayData();
    }
}
