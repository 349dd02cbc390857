/*
 * Base for parts that build their own mesh; it holds the material, and its empty Init and Draw are
 * for subclasses to override.
 */
using UnityEngine;
namespace Melmeria.Parts
{
    public class Part : MonoBehaviour
    {
        public Material Mat;

        public virtual void Draw()
        {

        }

        public virtual void Init()
        {
           
        }

    }
}
