/*
 * Fits four box colliders around the edges of a child background panel and makes a material glow
 * brighter while the catch point is inside this object's trigger. Start places the colliders, then
 * reads the emission colour of the renderer on MaterialToChange as its base. On enter, the base
 * colour, or Hover, is multiplied by BoostValue. On exit, the base colour or Main is restored.
 */
using UnityEngine;

namespace Melmeria.UI
{
    public class InterfaceManager : MonoBehaviour
    {
        /* Exemple :
         * Le Renderer qu'on modifie peut être le même que celui sur lequel est ce script
         * Mais cela peut aussi être un Renderer d'un parent
         */
        [Range(0f, 3f)]
        public float BoostValue = 1.3f;
        public GameObject MaterialToChange;
        private Material mat;
        public bool UseOriginalColor = true;
        public Color Main = Color.white;
        public Color Hover = Color.white;
        private Color originalColor;
        private BoxCollider[] colliders;
        private Vector3 backgroudScale;
        private Vector3 backgroudPosition;

        public void SetCollidersPosition()
        {
            // GetComponents returns the colliders in component order, so the first four
            // BoxColliders become top, bottom, left and right; fewer than four throws below.
            colliders = GetComponents<BoxCollider>();


            // The child must exist under exactly this name, or Find returns null and the call
            // throws.
            backgroudScale = transform.Find("Interface_Holographique_BACKGROUND").GetComponent<Transform>().localScale;
            backgroudPosition = transform.Find("Interface_Holographique_BACKGROUND").GetComponent<Transform>().localPosition;

            //Haut
            colliders[0].size = new Vector3(backgroudScale.x * 10, 0.025f, 0.03f );
            // Sizes are the scale times 10, and edges sit at the scale times 5 from the panel
            // centre; a scale z of 0.1 puts the top at 0.5 - 0.03/3 = 0.49.
            colliders[0].center = new Vector3(0f, 0f, backgroudScale.z * 5 - (colliders[0].size.z / 3) ) + backgroudPosition;

            //Bas
            colliders[1].size = new Vector3(backgroudScale.x * 10, 0.025f, 0.01f );
            // The bottom is drawn in by half its depth: a scale z of 0.1 gives -(0.5 - 0.005) =
            // -0.495.
            colliders[1].center = new Vector3(0f, 0f, (backgroudScale.z * 5 - (colliders[1].size.z / 2) )* -1 ) + backgroudPosition;

            //Left
            colliders[2].size = new Vector3(0.01f, 0.02f, backgroudScale.z * 10);
            colliders[2].center = new Vector3((backgroudScale.x * 5), 0f, 0f) + backgroudPosition;

            //Right
            colliders[3].size = new Vector3(0.01f, 0.02f, backgroudScale.z * 10);
            // Right mirrors left, at negative x.
            colliders[3].center = new Vector3((backgroudScale.x * 5) * -1, 0f, 0f) + backgroudPosition;
        }

        protected virtual void Start()
        {
            SetCollidersPosition();
            // .material gives this renderer its own copy, so only this panel's glow changes.
            mat = MaterialToChange.GetComponent<MeshRenderer>().material;
            // This emission is the base that exit restores when UseOriginalColor is set.
            originalColor = mat.GetColor("_EmissionColor");
            setColor();
        }

        private void setColor()
        {
            if (UseOriginalColor)
                mat.SetColor("_EmissionColor", originalColor);
            else
                mat.SetColor("_EmissionColor", Main);
        }

        private void OnTriggerEnter(Collider other)
        {
            if (other.name == Constants.Name_CatchPoint)
            {
                // A base of (0.5, 0.5, 0.5) with BoostValue 1.3 gives (0.65, 0.65, 0.65).
                if (UseOriginalColor)
                    mat.SetColor("_EmissionColor", originalColor * BoostValue);
                else
                    mat.SetColor("_EmissionColor", Hover * BoostValue);
            }
        }

        private void OnTriggerExit(Collider other)
        {
            if (other.name == Constants.Name_CatchPoint)
            {
                if (UseOriginalColor)
                    mat.SetColor("_EmissionColor", originalColor);
                else
                    mat.SetColor("_EmissionColor", Main);
            }
        }
    }
}
