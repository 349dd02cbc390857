// Stand-in for the engine's (Unity's) physics components. Only box triggers are computed (by the
// host); rigidbodies keep their constraints.
using System;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        /// <summary>The box in world space, as world-aligned bounds.</summary>
        internal (Vector3 min, Vector3 max) worldBounds()
        {
            Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue), max = -min;
            for (int corner = 0; corner < 8; corner++)
            {
                Vector3 local = center + Vector3.Scale(size / 2, new Vector3((corner & 1) == 0 ? -1 : 1, (corner & 2) == 0 ? -1 : 1, (corner & 4) == 0 ? -1 : 1));
                Vector3 world = transform.TransformPoint(local);
                min = Vector3.Min(min, world);
                max = Vector3.Max(max, world);
            }
            return (min, max);
        }

        internal bool hasRigidbody()
        {
            for (Transform t = transform; t != null; t = t.parent)
                if (t.gameObject.GetComponent<Rigidbody>() != null)
                    return true;
            return false;
        }
    }

    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0,
        FreezePositionX = 2,
        FreezePositionY = 4,
        FreezePositionZ = 8,
        FreezeRotationX = 16,
        FreezeRotationY = 32,
        FreezeRotationZ = 64
    }

    /// <summary>
    /// Only the constraints flags are kept here. Nothing moves a body under gravity, velocity or
    /// forces, unlike Unity, which simulates every non-kinematic rigidbody on each physics step.
    /// </summary>
    public class Rigidbody : Component
    {
        public RigidbodyConstraints constraints;
    }
}
