/*
 * Clamps a child slider knob between LimiteMin and LimiteMax on its local x, maps that position to
 * an output range and shows the rounded value in a text child. When the value changes, both
 * controllers vibrate. A linked slider can raise this slider's minimum output to just above its
 * own value.
 */
using UnityEngine;
using TMPro;
using System;

namespace Melmeria.UI
{
    public class SliderLineaire : MonoBehaviour
    {

        public float LimiteMin;
        public float LimiteMax = 0.162f;
        public string txt_Avant;
        public string txt_Apres;
        public float MinValueOut;
        public float MaxValueOut;
        public SliderLineaire sliderLimiteMin;

        private float posZ = 0.0075f;
        private Transform Slider;
        private float valueOut;
        private TMP_Text texte;

        // Use this for initialization
        void Start()
        {
            Slider = gameObject.transform.Find("Slider");
            texte = transform.Find("texte").GetComponent<TMP_Text>();
            texte.text = string.Empty;
        }

        // Update is called once per frame
        void Update()
        {

            // Clamping also resets y and z, which puts the knob back on its rail.
            if (Slider.localPosition.x > LimiteMax)
                Slider.localPosition = new Vector3(LimiteMax, 0f, posZ);

            if (Slider.localPosition.x < LimiteMin)
                Slider.localPosition = new Vector3(LimiteMin, 0f, posZ);

            //Valeur mappé
            float sliderPos = Slider.localPosition.x;
            // The map divides by LimiteMax, not by the span, so x = 0 gives MinValueOut; with min
            // 0, max 1, LimiteMax 0.162 and x 0.081, the result is 0.5.
            float mappedValue = sliderPos * ((MaxValueOut - MinValueOut) / LimiteMax) + MinValueOut;
            float value = (float)Math.Round(mappedValue, 2);

            if (sliderLimiteMin != null)
                MinValueOut = sliderLimiteMin.getValue() + 0.05f;

            if (valueOut != value)
            {
                valueOut = value;
                GameManager.Instance.ControllerVibration(ControllerSide.Both, Constants.VibrationTime_Max);
            }

            // The shown value is multiplied by 1000 and rounded, so 0.5 shows as 500.
            texte.text = txt_Avant + " " + Math.Round(valueOut*1000) + " " + txt_Apres;
        }



        public float getValue()
        {
            return valueOut;
        }

        public float getPos()
        {
            return Slider.localPosition.x;
        }
    }
}
