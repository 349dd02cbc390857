/*
 * Keeps the SpreadSheet's angle unit matched to btn's MeshRenderer on every frame while this
 * object is active. A visible renderer means degrees and a hidden one means radians, and the label
 * text changes with the unit.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
///     Classe switchAngles permettant de changer dynamiquent le SpreadSheer
/// </summary>
public class switchAngles : MonoBehaviour
{
        public SpreadSheet DataTable;
        public GameObject btn;
        public GameObject texte;


        void Awake()
        {
        }

        // Update is called once per frame
        void Update()
        {

                if (gameObject.activeInHierarchy)
                {
                        if (btn.GetComponent<MeshRenderer>().enabled)
                        {
                                // Switches only when the unit differs, so the table is not
                                // refilled every frame.
                                if (DataTable.AngleValue == AngleValue.radian)
                                {

                                        DataTable.SetDeg();
                                        // SetDeg already sets the sheet's own label; texte is a
                                        // second label updated here.
                                        texte.GetComponent<TMP_Text>().text = "angles (Deg)";


                                }

                        }
                        else
                        {
                                if (DataTable.AngleValue == AngleValue.degre)
                                {

                                        DataTable.SetRad();
                                        texte.GetComponent<TMP_Text>().text = "angles (Rad)";
                                }

                        }


                }
        }


}
