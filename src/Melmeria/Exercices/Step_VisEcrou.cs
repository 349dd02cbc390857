/*
 * An exercise step for the screw-nut system that checks which constraints were placed. Begin shows
 * Shema_Image on Shema_Mat, and End ticks the step's checkbox. CheckSucces compares the reported
 * screw and nut constraints with the expected ScrewConstraint and NutConstraint, then shows
 * GoodGame or BadGame for four seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Melmeria.Exercices
{
    public class Step_VisEcrou : Step
    {

        [Header("ScrewNut")]
        [SerializeField] Texture Shema_Image;

        [SerializeField] public GameObject Shema_Mat;

        [Header("Contraintes")]
        public Constraint ScrewConstraint;
        public Constraint NutConstraint;


        public GameObject GoodGame, BadGame;
        public override void Begin()
        {
            base.Begin();

            // sharedMaterial changes the material asset itself, so every renderer using that
            // material shows the image.
            Shema_Mat.GetComponent<Renderer>().sharedMaterial.SetTexture("_EmissionMap", Shema_Image);
        }
        public override void End()
        {
            base.End();

            Checkbox.Check();
        }
        public override bool CheckSucces(object[] objects)
        {
            // objects must hold two boxed ints, screw first and nut second; unboxing any other
            // type throws InvalidCastException.
            Constraint screwConstraint = (Constraint)((int)objects[0]);
            Constraint nutConstraint = (Constraint)((int)objects[1]);

            if (ScrewConstraint == screwConstraint && NutConstraint == nutConstraint)
            {
                // The other feedback object is hidden first so only one shows, even right after a
                // previous attempt.
                BadGame.SetActive(false);
                StartCoroutine(ActiveDelay(GoodGame));
                SetSucces(true, true);
                return true;
            }
            else
            {
                GoodGame.SetActive(false);
                StartCoroutine(ActiveDelay(BadGame));
                SetSucces(false, false);
                return false;
            }
        }

        IEnumerator ActiveDelay(GameObject g)
        {
            g.SetActive(true);
            yield return new WaitForSeconds(4);
            g.SetActive(false);
        }
    }
}
