/*
 * A layered toggle whose state is shown by a child renderer named btn, with a glow taken from the
 * child Quad's emission colour. MyOnTriggerEnter, called by other code with the touching collider,
 * flips between active and inactive. SetActive shows or hides btn, switches the Off objects on or
 * off along with it, and sets the On objects the opposite way. With AutoReset, activating starts a
 * timer that blocks touches and then calls Reset.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace Melmeria.UI
{
    public class BoutonSurCalque : MonoBehaviour
    {
        public bool IsActiveOnStart;
        public List<GameObject> On;
        public List<GameObject> Off;


        [Header("Reset")]
        public bool AutoReset;
        [Tooltip("Temps en seconde avant la réinitialisation du boutton.")]
        public float TimeBeforeAutoReset = 3;
        public Color originalColor;
        private bool triggerable = true;

        [Header("Events")]
        public UnityEvent OnTrigger;
        public UnityEvent OnActive;
        public UnityEvent OnReset;

        [Header("Colors")]
        public bool UseDefaultActiveColor = true;
        public Color ActiveColor = Color.white;

        private bool actif;


        private Renderer render;
        private Material quad;




        /// <summary>
        /// The current state is read from the btn renderer's visibility, so a hidden btn counts as
        /// active. A touch is ignored while a delayed reset is pending.
        /// </summary>
        public void MyOnTriggerEnter(Collider other, GameObject source)
        {
            if (!this.triggerable)
                return;

            // The flag is refreshed from btn's visibility before toggling, so a visible btn counts
            // as active and this touch deactivates it.
            this.actif = this.render.enabled;

            if (!actif)
            {
                this.active(true);
            }
            else
            {
                this.desactive(true);
            }

            // Unlike Bouton, OnTrigger fires after the state has already changed.
            OnTrigger.Invoke();
        }


        public void Reset(bool events = true)
        {
            this.desactive(events);
            // Re-enables touches even while an auto-reset timer is pending; that timer still calls
            // Reset again when it ends.
            this.triggerable = true;
            return;
        }

        private void active(bool events = true)
        {
            this.SetActive(true);
            this.quad.SetColor("_EmissionColor", originalColor);

            if (events)
            {
                OnActive.Invoke();
            }

            if (AutoReset)
            {
                // triggerable stays false until the timer ends, so touches in between are dropped.
                StartCoroutine(delayedReset(TimeBeforeAutoReset));
            }

        }

        private IEnumerator delayedReset(float time)
        {
            this.triggerable = false;
            yield return new WaitForSeconds(time);
            this.Reset();
        }

        private void desactive(bool events = true)
        {
            this.SetActive(false);
            this.quad.SetColor("_EmissionColor", ActiveColor);

            if (events)
            {
                OnReset.Invoke();
            }
        }


        void Start()
        {
            this.render = transform.Find("btn").GetComponent<Renderer>();
            this.quad = transform.Find("Quad").GetComponent<MeshRenderer>().material;

            if (UseDefaultActiveColor)
            {
                // Color's constructor does not rescale, so the components are divided by 255
                // afterwards: (13, 255, 115, 255) becomes about (0.051, 1, 0.451, 1). This
                // replaces any ActiveColor set in the inspector.
                ActiveColor = new Color(13, 255, 115, 255);

                ActiveColor.r /= 255;
                ActiveColor.g /= 255;
                ActiveColor.b /= 255;
                ActiveColor.a /= 255;
            }

        }

        public void SetActive(bool value)
        {
            render.enabled = value;
            this.actif = value;

            if (Off.Count > 0)
            {
                // Off objects follow the button's state and On objects take the opposite, so two
                // sets of content can swap places.
                foreach (var b in Off)
                {
                    b.SetActive(value);
                }
            }
            if (On.Count > 0)
            {
                foreach (var b in On)
                {
                    b.SetActive(!value);
                }
            }
        }

        public bool getValue()
        {
            // Returns the cached flag that SetActive and MyOnTriggerEnter update. A change made
            // directly to btn's renderer shows here only after the next touch.
            return actif;

        }
    }



}
