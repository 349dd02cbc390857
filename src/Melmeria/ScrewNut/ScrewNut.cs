/*
 * Drives a screw-and-nut demonstration from the parts placed in its four HoloEmplacement slots.
 * Animate first derives ScrewConstraint and NutConstraint from the Clavette and Circlips slots on
 * each part. It then uses iTween to move and rotate whichever part that pair of constraints leaves
 * free, remembers the rotation it added, and reports both constraints as ints to Exercice.
 * ResetPositons sends the parts back to the local positions captured in Start. ConstrainScrew and
 * ConstrainNut instead apply a given constraint directly as Rigidbody freeze flags.
 */
using UnityEngine;
using Melmeria.UI;




namespace Melmeria.ScrewNut
{
    public class ScrewNut : MonoBehaviour
    {
        // Circlips objects
        [Header("Circlips")]
        public GameObject Circlips_1;
        public GameObject Circlips_2;
        public GameObject Clavette;

        //SCREW OBJECTS & CONFIG
        [Header("Vis")]
        public GameObject Screw;
        [Space]
        public Vector3 ScrewTranslationDestination;
        /// <summary>
        /// An Euler amount added to the current rotation by RotateAdd, not a target orientation.
        /// </summary>
        public Vector3 ScrewRotationValue;
        [Space]
        public GameObject Screw_ClavettePosition;
        public GameObject Screw_CirclipsPosition;

        // NUT OBJECTS & CONFIG
        [Header("Écrou")]
        public GameObject Nut;
        [Space]
        public Vector3 NutTranslationDestination;
        public Vector3 NutRotationValue;
        [Space]
        public GameObject Nut_ClavettePosition;
        public GameObject Nut_CirclipsPosition;

        // CONSTRAINTS SELECTED
        [Header("Contraintes")]
        public Constraint ScrewConstraint;
        public Constraint NutConstraint;

        // ANIMATION
        private Vector3 screwTranslationOrigin;
        /// <summary>
        /// Origins are captured in Start. The applied rotations hold what the last Animate added,
        /// so ResetPositons can subtract it.
        /// </summary>
        private Vector3 nutTranslationOrigin;
        private Vector3 nutAppliedRotation;
        private Vector3 screwAppliedRotation;


        // EXERCICE
        [Header("Exercice")]
        [Tooltip("Exercice lier à ce système vis-écrou.")]
        public Exercices.Exercice Exercice;

        [Header("Boucle d'animation")]
        [Tooltip("Durrée de l'animation en secondes.")]
        public float mouvmentDuration = 3;

        [Tooltip("Type de boucle.")]
        public iTween.LoopType LoopType;

        [Tooltip("Type d'animation.")]
        public iTween.EaseType EaseType;


        private void checkConstraints()
        {
            // Both start at None, so a part with neither slot filled reports None.
            ScrewConstraint = NutConstraint = Constraint.None;

            // A filled Clavette slot alone gives Rotation, a filled Circlips slot alone gives
            // Translation, and both give RotationTranslation. The combined case is tested first
            // because either single-slot branch would otherwise catch it.
            if (Screw_ClavettePosition.GetComponent<HoloEmplacement>().IsUsed && Screw_CirclipsPosition.GetComponent<HoloEmplacement>().IsUsed)
            {
                ScrewConstraint = Constraint.RotationTranslation;
            }
            else if (Screw_ClavettePosition.GetComponent<HoloEmplacement>().IsUsed)
            {
                ScrewConstraint = Constraint.Rotation;
            }
            else if (Screw_CirclipsPosition.GetComponent<HoloEmplacement>().IsUsed)
            {
                ScrewConstraint = Constraint.Translation;
            }


            if (Nut_ClavettePosition.GetComponent<HoloEmplacement>().IsUsed && Nut_CirclipsPosition.GetComponent<HoloEmplacement>().IsUsed)
            {
                NutConstraint = Constraint.RotationTranslation;
            }
            else if (Nut_ClavettePosition.GetComponent<HoloEmplacement>().IsUsed)
            {
                NutConstraint = Constraint.Rotation;
            }
            else if (Nut_CirclipsPosition.GetComponent<HoloEmplacement>().IsUsed)
            {
                NutConstraint = Constraint.Translation;
            }
        }

        public void ConstrainScrew(Constraint constraint)
        {
            ScrewConstraint = constraint;
            // Clearing first drops any freeze flags left from an earlier call.
            Screw.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;

            if (constraint == Constraint.Translation || constraint == Constraint.RotationTranslation)
            {
                // This block assigns rather than ORs, so it must run before the rotation block,
                // which ORs its flags on. For RotationTranslation the result freezes all six axes.
                Screw.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionY
                                                | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezePositionX;
            }

            if (constraint == Constraint.Rotation || constraint == Constraint.RotationTranslation)
            {
                // For Rotation alone the position block was skipped, so only the rotation axes end
                // up frozen.
                Screw.GetComponent<Rigidbody>().constraints |= RigidbodyConstraints.FreezeRotationX
                                               | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
            }
        }
        public void ConstrainNut(Constraint constraint)
        {
            // Same flag logic and order as ConstrainScrew, applied to the nut's Rigidbody.
            NutConstraint = constraint;
            Nut.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;

            if (constraint == Constraint.Translation || constraint == Constraint.RotationTranslation)
            {
                Nut.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionY
                                                | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezePositionX;
            }

            if (constraint == Constraint.Rotation || constraint == Constraint.RotationTranslation)
            {
                Nut.GetComponent<Rigidbody>().constraints |= RigidbodyConstraints.FreezeRotationX
                                               | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
            }
        }

        public void Animate()
        {

            // Constraints are re-read from the slots on each call, overwriting any set through
            // ConstrainScrew or ConstrainNut.
            checkConstraints();

            // Zeroing here means ResetPositons only undoes the rotation of the branch taken this
            // time. A part that this branch does not rotate keeps zero.
            screwAppliedRotation = new Vector3(0, 0, 0);
            nutAppliedRotation = new Vector3(0, 0, 0);

            // Screw held both ways and nut unconstrained, so the nut both slides and turns.
            if (ScrewConstraint == Constraint.RotationTranslation && NutConstraint == Constraint.None)
            {
                /*Screw*/
                iTween.MoveTo(Nut, iTween.Hash("position", NutTranslationDestination, "time",
                    mouvmentDuration, "easeType", EaseType, "isLocal", true, "loopType", LoopType));

                iTween.RotateAdd(Nut, iTween.Hash("amount", NutRotationValue, "time",
                    mouvmentDuration, "easeType", EaseType, "loopType", LoopType));

                nutAppliedRotation = NutRotationValue;
            }
            else if (ScrewConstraint == Constraint.None && NutConstraint == Constraint.RotationTranslation)
            {
                /*Nut*/
                iTween.MoveTo(Screw, iTween.Hash("position", ScrewTranslationDestination, "time",
                    mouvmentDuration, "easeType", EaseType, "isLocal", true, "loopType", LoopType));

                // Nut held both ways and screw unconstrained, so the screw, already sent to its
                // destination above, also turns.
                iTween.RotateAdd(Screw, iTween.Hash("amount", ScrewRotationValue, "time",
                    mouvmentDuration, "easeType", EaseType, "loopType", LoopType));
                screwAppliedRotation = ScrewRotationValue;
            }
            else if (ScrewConstraint == Constraint.Translation && NutConstraint == Constraint.Rotation)
            {
                // Screw can only turn and nut can only slide, so the nut moves to its destination
                // while the screw rotates in place.
                iTween.MoveTo(Nut, iTween.Hash("position", NutTranslationDestination, "time",
                    mouvmentDuration, "easeType", EaseType, "isLocal", true, "loopType", LoopType));

                iTween.RotateAdd(Screw, iTween.Hash("amount", ScrewRotationValue, "time",
                    mouvmentDuration, "easeType", EaseType, "loopType", LoopType));
                screwAppliedRotation = ScrewRotationValue;
            }
            else if (ScrewConstraint == Constraint.Rotation && NutConstraint == Constraint.Translation)
            {
                // Screw can only slide and nut can only turn, so the screw moves while the nut
                // rotates.
                iTween.MoveTo(Screw, iTween.Hash("position", ScrewTranslationDestination, "time",
                    mouvmentDuration, "easeType", EaseType, "isLocal", true, "loopType", LoopType));


                iTween.RotateAdd(Nut, iTween.Hash("amount", NutRotationValue, "time",
                    mouvmentDuration, "easeType", EaseType, "loopType", LoopType));
                nutAppliedRotation = NutRotationValue;
            }
            else
            {

            }
            // Every combination is reported, including those that start no tween, such as both
            // None. The ints are Constraint values, which Step_VisEcrou.CheckSucces casts back.
            Exercice.CheckCurrentStep((int)ScrewConstraint, (int)NutConstraint);
        }

        /// <summary>
        /// Moves both parts back to the local positions saved in Start and rotates back by the
        /// amount last added, once, whatever the animation's loop type.
        /// </summary>
        public void ResetPositons()
        {
            // If Start has not run yet, the stored origins are still zero vectors, and the parts
            // head to their local origin.
            iTween.MoveTo(Screw, iTween.Hash("position", screwTranslationOrigin, "time",
                        mouvmentDuration, "easeType", EaseType, "isLocal", true, "loopType", iTween.LoopType.none));

            iTween.RotateAdd(Screw, iTween.Hash("amount", -screwAppliedRotation, "time",
                mouvmentDuration, "easeType", EaseType, "loopType", iTween.LoopType.none));

            iTween.MoveTo(Nut, iTween.Hash("position", nutTranslationOrigin, "time",
                mouvmentDuration, "easeType", EaseType, "isLocal", true, "loopType", iTween.LoopType.none));

            iTween.RotateAdd(Nut, iTween.Hash("amount", -nutAppliedRotation, "time",
                mouvmentDuration, "easeType", EaseType, "loopType", iTween.LoopType.none));
        }

        private void releaseAllScrewConstraints()
        {
            // Clears the stored constraint together with every freeze flag on the screw's
            // Rigidbody.
            ScrewConstraint = Constraint.None;
            Screw.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
        }
        private void releaseAllNutConstraints()
        {
            NutConstraint = Constraint.None;
            Nut.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
        }

        // Start is called before the first frame update
        void Start()
        {
            // Stored as local positions to match the isLocal tweens in ResetPositons.
            nutTranslationOrigin = Nut.transform.localPosition;
            screwTranslationOrigin = Screw.transform.localPosition;
        }

        // Update is called once per frame
        void Update()
        {

        }
    }

}
