/*
 * A step that passes when two linked sliders read the target crank and rod lengths. Update waits
 * until both marker points report a true status for over two seconds, then calls CheckSucces. On
 * success the step ends and the next-step button appears. Begin places both markers at local x 0
 * and tweens them to positions.x and positions.y.
 */
using System;
using Melmeria.UI;
using UnityEngine;

namespace Melmeria.Exercices
{
    public class CrankRodStep : Step
    {
        [Header("CrankRod")]
        [SerializeField] private int crankLength;
        [SerializeField] private int rodLength;

        [SerializeField] private GameObject pointMin;
        [SerializeField] private GameObject pointMax;
        [SerializeField] private Vector2 positions;
        [SerializeField] private GameObject btnToNextStep;


        [SerializeField] private SliderLineaire[] linkedSlider;

        private bool timerStarted;
        private float timer = 0;

        private void Update()
        {
            // The timer adds deltaTime only while both markers stay lit; any frame without both
            // resets it to zero.
            if (pointMin.GetComponentInChildren<Trigger_Change_Texture>().getStatut() &&
                pointMax.GetComponentInChildren<Trigger_Change_Texture>().getStatut())
            {
                timerStarted = true;
            }
            else
                timerStarted = false;

            if (timerStarted)
                timer += Time.deltaTime;
            else
                timer = 0.0f;

            // The next-step button is shown only when the lengths matched; a failed check runs
            // again while both markers stay lit.
            if (timer > 2 && !Succes)
            {
                if (CheckSucces(null))
                    btnToNextStep.SetActive(true);
                timerStarted = false;
                timer = 0.0f;
            }
         }

        public override void Begin()
        {
            base.Begin();
            pointMin.transform.localPosition = new Vector3(0f, pointMin.transform.localPosition.y,
                pointMin.transform.localPosition.z);
            pointMax.transform.localPosition = new Vector3(0f, pointMin.transform.localPosition.y,
                pointMin.transform.localPosition.z);
            // The first marker goes to positions.x and the second to positions.y, both in local
            // space.
            iTween.MoveTo(pointMin, iTween.Hash("x", positions.x, "islocal", true));
            iTween.MoveTo(pointMax, iTween.Hash("x", positions.y, "islocal", true));

        }

        public override void End()
        {
            Checkbox.Check();
            base.End();
        }

        public override bool CheckSucces(params object[] objects)
        {
            // Slider values are scaled by 1000 and rounded before the comparison. For example,
            // 0.1204 becomes 120 and matches a crankLength of 120.
            double tempCrank = Math.Round(linkedSlider[0].getValue()*1000);
            double tempRod = Math.Round(linkedSlider[1].getValue()*1000);
            if (crankLength == tempCrank && rodLength == tempRod)
            {
                SetSucces(true);
                // End checks the step's checkbox and marks it Completed. This call does not
                // advance the exercise.
                End();
                return true;
            }
            else
            {
                SetSucces(false);
                return false;
            }
        }

        
    }
}
