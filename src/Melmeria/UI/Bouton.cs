/*
 * A touch toggle for the controller's catch point. Each touch vibrates the controller, raises
 * OnTrigger, and then switches between two states. Active hides this object's renderer and gives
 * the sibling Quad ActiveColor; reset shows the renderer again with BaseColor. With autoReset,
 * activating schedules a return to reset and ignores touches until that happens.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace Melmeria.UI
{
    public class Bouton : MonoBehaviour
    {

        private bool isActive = false;
        [SerializeField] private bool isActiveOnStart = false;
        public bool IsActive { get { return isActive; } }
        public bool IsActiveOnStart { get { return isActiveOnStart; } }

        [Header("Events")]
        public UnityEvent OnTrigger;
        public UnityEvent OnActive;
        public UnityEvent OnReset;

        new private Renderer renderer;
        private Material mat;

        [Header("Reset")]
        [SerializeField] private bool autoReset = false;
        [SerializeField] private float timeBeforeAutoReset = 2f;
        private bool triggerable = true;


        [Header("Couleurs")]
        [SerializeField] private Color BaseColor;
        [SerializeField] private Color ActiveColor;

        private IEnumerator delayedReset(float time)
        {
            // While waiting, touches are ignored; reset sets triggerable back to true.
            triggerable = false;
            yield return new WaitForSeconds(time);
            this.reset();
        }

        private void reset()
        {
            // OnReset fires before the fields change, so its listeners still see IsActive as true.
            OnReset.Invoke();

            isActive = false;
            triggerable = true;
            this.renderer.enabled = true;
            this.mat.SetColor("_EmissionColor", BaseColor);
        }


        private void active()
        {
            // OnActive fires before the fields change, so its listeners still see IsActive as
            // false.
            OnActive.Invoke();

            isActive = true;
            this.renderer.enabled = false;
            this.mat.SetColor("_EmissionColor", ActiveColor);


            if (!autoReset)
                return;


            // A zero or negative delay resets at once, so OnActive and OnReset fire back to back
            // and the button ends inactive.
            if (timeBeforeAutoReset > 0)
            {
                StartCoroutine(delayedReset(timeBeforeAutoReset));
            }
            else
            {
                this.reset();
            }
        }


        // Start is called before the first frame update
        void Start()
        {
            this.renderer = this.transform.GetComponent<Renderer>();
            // The glow material comes from a sibling named Quad. If the parent has no such child,
            // Find returns null and the chained GetComponent throws.
            this.mat = this.transform.parent.Find("Quad").GetComponent<MeshRenderer>().material;

            if (isActiveOnStart)
            {
                // Runs the full activation, including OnActive and any auto-reset timer.
                this.active();
            }
        }


        private void OnTriggerEnter(Collider other)
        {
            if (!triggerable || other.name != Constants.Name_CatchPoint)
                return;

            // The vibration target is the SteamVR tracked object on the catch point's parent.
            GameManager.ControllerVibration(other.transform.parent.GetComponent<SteamVR_TrackedObject>(), Constants.VibrationTime_Max);
            
            // OnTrigger fires before the toggle, so listeners see the previous state.
            OnTrigger.Invoke();


            if (!isActive)
            {
                this.active();
            }
            else
            {
                this.reset();
            }

        }
    }
}
