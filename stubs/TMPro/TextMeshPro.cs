// Stand-in for TextMeshPro: text components with their text, colour and font material; nothing is drawn.
using UnityEngine;

namespace TMPro
{
    public class TMP_Text : MonoBehaviour
    {
        public string text = string.Empty;
        public Color color = Color.white;
        Material ownMaterial;

        /// <summary>The text's material: its renderer's where it has one, else its own.</summary>
        public Material fontMaterial => GetComponent<Renderer>() is Renderer r ? r.material : ownMaterial ??= new Material(Shader.Find("TextMeshPro/Distance Field"));
    }

    [RequireComponent(typeof(MeshRenderer))]
    public class TextMeshPro : TMP_Text
    {
    }

    /// <summary>A text on a canvas: it has no renderer.</summary>
    public class TextMeshProUGUI : TMP_Text
    {
    }
}
