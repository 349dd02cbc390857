// Stand-in for the engine's (Unity's) UI Image: a filled image's fill and colour.
namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        float fill = 1f;

        public bool fillClockwise = true;
        public Color color = Color.white;

        /// <summary>Clamped to 0..1, as the engine does.</summary>
        public float fillAmount
        {
            get { return fill; }
            set { fill = Mathf.Clamp01(value); }
        }
    }
}
