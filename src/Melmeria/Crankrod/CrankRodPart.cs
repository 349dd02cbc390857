/*
 * Lays out one bar along its local x from Anchor: a middle box spanning Length minus both offsets,
 * and an end part at the far end. The offsets and the middle box sizes are in millimetres and are
 * divided by 1000, while Length is used as is. Draw lays the parts out before drawing the box.
 */
using UnityEngine;
using Melmeria.Parts;

namespace Melmeria.Crankrod
{
    public class CrankRodPart : MonoBehaviour
    {
        public Transform Anchor;
        public Transform ExternalAnchor;

        public Box MiddlePart;
        public float Length;
        public float MiddlePartHeight;
        public float MiddlePartWidth;
        public float OffsetFromPivot;
        public float OffsetFromEnd;

        public Transform EndPart;

        public void Draw()
        {
            setup();
            MiddlePart.Draw();
        }

        public void Init()
        {
            MiddlePart.Init();
        }

        public void SetMaterial(Material mat)
        {
            MiddlePart.Mat = mat;
        }

        private void setup()
        {
            if (ExternalAnchor != null)
            {
                transform.position = ExternalAnchor.transform.position;
                transform.localPosition += new Vector3(0, OffsetFromEnd / 1000, 0);
            }

            // Example: a Length of 0.09 with 10 mm offsets gives a middle box 0.07 long, centred
            // at anchor x + 0.045, with the end part at anchor x + 0.09.
            MiddlePart.Length = Length - (OffsetFromPivot / 1000) - (OffsetFromEnd / 1000);
            MiddlePart.Width = MiddlePartWidth / 1000;
            MiddlePart.Height = MiddlePartHeight / 1000;

            MiddlePart.transform.localPosition = new Vector3(Anchor.transform.localPosition.x + (OffsetFromPivot / 1000) + (MiddlePart.Length / 2), Anchor.transform.localPosition.y, Anchor.transform.localPosition.z);
            EndPart.transform.localPosition = new Vector3(Anchor.transform.localPosition.x + (OffsetFromPivot / 1000) + (OffsetFromEnd / 1000) + MiddlePart.Length, Anchor.transform.localPosition.y, Anchor.transform.localPosition.z);
        }
    }
}
