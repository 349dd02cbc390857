using UnityEngine;
using Melmeria.UI;
using Melmeria.Parts;

namespace Melmeria.Crankrod
{
    /// PrincipalScript - CrankRod
    /// <summary>
    /// Used for the mouvement of the Crank-Rod Mecanism.
    /// </summary>
    public class CrankRod : MonoBehaviour
    {
        ///GENERAL
        //***********************************************************************
        [Space(10)]
        public CrankRodPart Crank;
        public CrankRodPart Rod;

        ///CrankANGLE PART
        /// <summary>
        /// Contain the angle of the Crank .
        /// </summary>
        /// <returns>The angle in degree</returns>
        //************************************************************************
        [Space(10)]
        public Curseur_circulaire InputCrankAngle;
        /// <summary>
        /// Degrees. updateAngles keeps this within one turn of zero by removing a single turn per
        /// call.
        /// </summary>
        public float CrankAngle;

        ///RodANGLE PART
        /// <summary>
        /// Contain the angle of the Rod .
        /// </summary>
        /// <returns>The angle in degree</returns>
        //************************************************************************
        [Space(10)]
        public Curseur_circulaire InputRodAngle;
        public float RodAngle;

        ///LENGTH MANIVELLE 
        /// <summary>
        /// Contain the length of the Crank.
        /// </summary>
        /// <returns>The length in meter.</returns>
        //************************************************************************
        public float CrankLength = 0.09f;
        [Space(10)]
        public SliderLineaire InputCrankLength;

        ///LENGTH BIELLE 
        /// <summary>
        /// Contain the length of the Rod.
        /// </summary>
        /// <returns>The length in meter</returns>
        //************************************************************************
        public float RodLength = 0.21f;
        [Space(10)]
        public SliderLineaire InputRodLength;

        /// <summary>
        /// Contain the rotation speed of the Crank.
        /// </summary>
        /// <returns>Contain the rotation speed of the Crank in degree per second.</returns>
        //************************************************************************
        [Space(10)]
        public int CrankRotationSpeed = 120;

        /// <summary>
        /// Contain the state of the Mecanism, if IsStoped is true the JumpToAngle is set.
        /// </summary>
        /// <returns>Rod not free from rotating.</returns>
        //************************************************************************
        public bool IsStoped;

        /// CONSTRAIN
        /// <summary>
        /// Contain the state of the Mecanism, if IsAutomatic is false the mecanism is in free rotation.
        /// </summary>
        /// <returns>Rod not free from rotating.</returns>
        //************************************************************************
        [Space(15)]
        public bool IsRotationAutomatic = true;

        /// <summary>
        /// IsRodConstrained
        /// Contaim the state of the rod. 
        /// If IsRodConstrained is true the Rod is always root to the crank.
        /// </summary>
        /// <returns>Rod not free from rotating.</returns>
        //************************************************************************
        public bool IsRodConstrained = true;

        ///LIGNE AU DESSUS
        //***************************************************************************
        [Space(15)]
        public GameObject DataInterface;

        ///MATERIAUX
        //***********************************************************************
        [Space(15)]
        public Material Mat_ManivelleMilieu;
        public Material Mat_BielleMilieu;

        /// <summary>
        /// Set by reset(), and read back by resetOldsAngles and checkLength.
        /// </summary>
        private float previousRodLength;
        private float previousCrankLength;
        private float previousRodAngle;
        private float previousCrankAngle;
        private int previousRotationSpeed;
        private bool isInit;

        /// <summary>
        /// Draw this instance.
        /// </summary>
        //***********************************************************************
        public void Draw()
        {
            // Awake already runs init. This covers a Draw called before Awake.
            if (!isInit)
            {
                init();
            }

            // Zeroes both angles so the parts are resized in their rest pose. The length setters
            // restore the angles afterwards with resetOldsAngles.
            reset();

            Crank.Length = CrankLength;
            Rod.Length = RodLength;

            Crank.Draw();
            Rod.Draw();
        }


        /// <summary>
        /// Set the length of the Crank in real time.
        /// </summary>
        /// <param name="value">Value is the length set in meter(m).</param>
        //***********************************************************************
        public void SetCrankLength(float value)
        {
            CrankLength = value;
            Draw();
            resetOldsAngles();
            interfaceUpdate();

        }

        /// <summary>
        /// Sets the length of the rod.
        /// </summary>
        /// <param name="value">Value is the length set in meter(m).</param>
        //***********************************************************************
        public void SetRodLength(float value)
        {
            // As in checkLength, the rod stays at least 0.02 longer than the crank, whatever the
            // slider gives.
            RodLength = value <= CrankLength + 0.02f ? CrankLength + 0.02f : value;
            Draw();
            resetOldsAngles();
            interfaceUpdate();

        }

        /// <summary>
        /// Sets the rod angle.
        /// </summary>
        /// <param name="value">Value.</param>
        //***********************************************************************
        public void SetRodAngle(int value)
        {
            // Part offsets are divided by 1000 as in CrankRodPart. Offsets of 10 and 5 add 0.015
            // to the value.
            RodAngle = value + ((Rod.OffsetFromPivot + Rod.OffsetFromEnd) / 1000);
            interfaceUpdate();

        }

        /// <summary>
        /// Sets the crank angle.
        /// </summary>
        /// <param name="value">Value.</param>
        //***********************************************************************
        public void SetCrankAngle(int value)
        {
            CrankAngle = value + ((Crank.OffsetFromPivot + Crank.OffsetFromEnd) / 1000);
            interfaceUpdate();
        }

        /// <summary>
        /// CalculateRodAngle the angle of the rod.
        /// </summary>
        /// <param name="theta">Angle of the crank.</param>
        /// <returns>The angle of the rod in degree</returns>
        //***********************************************************************
        public float CalculateRodAngle(float theta)
        {
            // A zero rod length is replaced by 360 so the Acos ratio never divides by zero.
            float longueurBielle = RodLength == 0 ? 360 : RodLength;
            // Result is 180 - (90 - theta + acos(R sin theta / L)). With R 0.09, L 0.21 and theta
            // 90, acos(0.4286) is about 64.6, giving 115.4. Mathf.Acos returns NaN when the ratio
            // goes past plus or minus 1.
            float expr1 = CrankLength * Mathf.Sin(theta * Mathf.Deg2Rad);
            float expr2 = 90 - theta;
            float expr3 = Mathf.Acos(expr1 / longueurBielle) * Mathf.Rad2Deg;
            return 180 - (expr2 + expr3); 
        }


        /// <summary>
        /// reset the all the angle.
        /// </summary>
        //***********************************************************************
        private void reset()
        {
            previousCrankAngle = CrankAngle;
            previousRodAngle = RodAngle;
            previousCrankLength = CrankLength;
            previousRodLength = RodLength;

            CrankAngle = RodAngle = 0;

            Crank.transform.localRotation = Quaternion.AngleAxis(0, Vector3.zero);
            Vector3 crank = Crank.transform.localPosition;
            crank.Set(Crank.transform.localPosition.x, 0, 0);
            Crank.transform.localPosition = crank;

            Rod.transform.localRotation = Quaternion.AngleAxis(0, Vector3.zero);
            Vector3 rod = Rod.transform.localPosition;
            rod.Set(Rod.transform.localPosition.x, 0, 0);
            Rod.transform.localPosition = rod;
        }

        /// <summary>
        /// resetOldsAngles
        /// </summary>
        //***********************************************************************
        private void resetOldsAngles()
        {
            // Puts back the angles saved by reset(), so a length change keeps the current pose.
            CrankAngle = previousCrankAngle;
            RodAngle = previousRodAngle;
        }

        /// Si le maintien est actif
        /// <summary>
        /// Sets the rod angle from the crank angle.
        /// </summary>
        //***********************************************************************
        private void constrainRodAngle()
        {
            // Keeps the rod on the crank pin, mirrored as 360 minus the computed angle. For
            // example, 115.4 becomes 244.6.
            RodAngle = 360 - CalculateRodAngle(CrankAngle);
        }

        /// <summary>
        /// Updates the angles.
        /// </summary>
        //***********************************************************************
        private void updateAngles()
        {
            // Wraps by one turn only, so 370 becomes 10 and -365 becomes -5.
            CrankAngle = CrankAngle >= 360 ? CrankAngle - 360 : (CrankAngle <= -360) ? CrankAngle + 360 : CrankAngle;
            RodAngle = RodAngle >= 360 ? RodAngle - 360 : (RodAngle <= -360) ? RodAngle + 360 : RodAngle;

            // Both parts turn about their local Y axis.
            Crank.transform.localRotation = Quaternion.AngleAxis(CrankAngle, new Vector3(0, 1, 0));
            Rod.transform.localRotation = Quaternion.AngleAxis(RodAngle, new Vector3(0, 1, 0));
        }

        /// <summary>
        /// Automaticrotation this instance.
        /// </summary>
        //***********************************************************************
        private void automaticRotation()
        {
            // Applies the previous step's angle before advancing, so the shown pose trails the
            // stored angle by one step.
            if(!IsStoped)
            {
                updateAngles();
                // Called from FixedUpdate, so deltaTime is the fixed step. At 120 degrees per
                // second, one turn takes 3 seconds.
                CrankAngle += Time.deltaTime * CrankRotationSpeed;
            }


          
        }

        /// <summary>
        /// checkLength the length of the Rod and the Crank.
        /// </summary>
        //***********************************************************************
        private void checkLength()
        {
            // Keeps the rod at least 0.02 longer than the crank before the slider values are
            // applied; SetRodLength keeps it so for the slider's value too.
            if (RodLength <= CrankLength + 0.02f)
                RodLength = CrankLength + 0.02f;

           // With a slider assigned, the crank is redrawn and the interface refreshed on every
           // fixed step.
           if(InputCrankLength)
            {
                // A zero slider value falls back to the default 0.09. The rod does the same with
                // 0.21.
                if (InputCrankLength.getValue() == 0)
                {
                    SetCrankLength(0.09f);
                }
                else
                {
                    SetCrankLength(InputCrankLength.getValue());
                }
            }

            // reset() stores CrankLength here, so this fires when CrankLength has changed since
            // the last Draw, such as from the inspector.
            if (previousCrankLength != CrankLength)
            {
                SetCrankLength(CrankLength);
                interfaceUpdate();

            }

            if (InputRodLength) 
            {
                if (InputRodLength.getValue() == 0)
                {
                    SetRodLength(0.21f);
                }
                else
                {
                    SetRodLength(InputRodLength.getValue());
                    
                }
            }



            if (previousRodLength != RodLength)
            {
                SetRodLength(RodLength);
                interfaceUpdate();

            }


        }

        /// <summary>
        /// Redraws the graph and table only when the speed differs from the last check.
        /// </summary>
        private void checkSpeed()
        {
            if(previousRotationSpeed != CrankRotationSpeed)
            {
                previousRotationSpeed = CrankRotationSpeed;
                interfaceUpdate();
            }
        }

        /// <summary>
        /// animate this instance.
        /// </summary>
        //***********************************************************************
        private void animate()
        {
            checkLength();
           
            checkSpeed();

            // Constrained modes work out the rod angle from the crank angle before the rotation is
            // applied.
            if (IsRotationAutomatic && IsRodConstrained)       // Rotation automatique and change the angles
            {
                constrainRodAngle();
                updateAngles();
                automaticRotation();
            }
            else if (IsRotationAutomatic)   // rotation automatic
            {
                updateAngles();
                automaticRotation();
            }
            else if (IsRodConstrained)      //changer les angles
            {
                constrainRodAngle();
                updateAngles();

                // Manual modes read the dial after applying the angles, so a dial change shows on
                // the next step.
                CrankAngle = InputCrankAngle.GetValue();
            }
            else                                    // void changer the angles
            {
                updateAngles();
                CrankAngle = InputCrankAngle.GetValue();
                RodAngle = InputRodAngle.GetValue();

            }
        }


        /// <summary>
        /// Init this instance.
        /// </summary>
        //***********************************************************************
        private void init()
        {
            Crank.SetMaterial(Mat_ManivelleMilieu);
            Rod.SetMaterial(Mat_BielleMilieu);

            Crank.Init();
            Rod.Init();

            isInit = true;
        }

        /// <summary>
        /// interfaceUpdate.
        /// </summary>
        //***********************************************************************
        private void interfaceUpdate()
        {
            // DataInterface must carry both a Line and a SpreadSheet component.
            DataInterface.GetComponent<Line>().Draw();
            DataInterface.GetComponent<SpreadSheet>().DisplayData();
        }


        /// <summary>
        /// Monobehaviour override function called when the instance br created awake.
        /// </summary>
        //***********************************************************************
        #region MonoBehaviour

       void Awake()
        {
            // Runs in Awake so materials and boxes are ready before Start draws.
            init();
        }

        void Start()
        {
            Draw();
            interfaceUpdate();
        }

        /// <summary>
        /// Animation runs at the physics rate, not once per rendered frame.
        /// </summary>
        void FixedUpdate()
        {
            animate();
        }

        #endregion
    }
}
