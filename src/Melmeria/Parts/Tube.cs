/*
 * Builds a hollow tube mesh for a Part, centred on the object's origin. Init finds or adds a
 * MeshRenderer and a MeshFilter, assigns the inherited Mat and keeps the filter's mesh. Draw calls
 * Init when it holds no mesh yet, then rebuilds the vertices and triangles from the public radii,
 * Height and nbSides. The mesh is four separate rings: bottom cap, top cap, outer wall and inner
 * wall. SetRadius and GetRadius write or read radii without redrawing, so Draw must run again
 * before a change shows.
 */
using UnityEngine;

namespace Melmeria.Parts
{
    public class Tube : Part
    {
        public float Height = 1;
        public int nbSides = 24;
        public float InnerBottomRadius = 0.5f;
        public float OuterBottomRadius = 1f;
        public float InnerTopRadius = 0.5f;
        public float OuterTopRadius = 1f;

        /// <summary>
        /// Each ring holds one vertex pair per side plus an extra pair that repeats angle zero to
        /// close the seam; 24 sides give 50 vertices per ring and 200 for the whole mesh.
        /// </summary>
        private int nbVerticesCap;
        private int nbVerticesSides;
        private float half;
        private Renderer renderer;
        private MeshFilter filter;
        private Mesh mesh;

        public override void Init()
        {
            if (gameObject.GetComponent<MeshRenderer>() == null)
            {
                renderer = gameObject.AddComponent<MeshRenderer>();
            }
            else
            {
                renderer = gameObject.GetComponent<MeshRenderer>();
            }
            if (renderer)
            {
                renderer.material = Mat;
            }

            if (gameObject.GetComponent<MeshFilter>() == null)
            {
                filter = gameObject.AddComponent<MeshFilter>();
            }
            else
            {
                filter = gameObject.GetComponent<MeshFilter>();
            }
            if (filter)
            {
                mesh = filter.mesh;
            }
        }

        public override void Draw()
        {
            if (mesh == null)
            {
                Init();
            }

            mesh.Clear();
            nbVerticesCap = nbSides * 2 + 2;
            nbVerticesSides = nbSides * 2 + 2;
            // Keeps each inner radius from exceeding its outer one and overwrites the public
            // field: inner 1.2 with outer 1 becomes 0.9, while equal radii are left as they are.
            InnerBottomRadius = InnerBottomRadius > OuterBottomRadius ? OuterBottomRadius - 0.1f : InnerBottomRadius;
            InnerTopRadius = InnerTopRadius > OuterTopRadius ? OuterTopRadius - 0.1f : InnerTopRadius;

            // Height minus half equals half, so the bottom sits at -Height/2 and the top at
            // +Height/2; Height 1 gives y from -0.5 to 0.5.
            half = Height/2;
            #region Vertices
            Vector3[] vertices = new Vector3[nbVerticesCap * 2 + nbVerticesSides * 2];
            int vert = 0;
            float _2pi = Mathf.PI * 2f;

            // Bottom cap
            int sideCounter = 0;
            while (vert < nbVerticesCap)
            {
                // After nbSides pairs the counter wraps to 0, so the last pair repeats angle zero;
                // with 24 sides the counter runs 0 to 23, then 0.
                sideCounter = sideCounter == nbSides ? 0 : sideCounter;

                float r = (float)(sideCounter++) / nbSides * _2pi;
                float cos = Mathf.Cos(r);
                float sin = Mathf.Sin(r);
                // In a cap ring, even indices hold inner-radius vertices and odd indices hold
                // outer-radius ones.
                vertices[vert] = new Vector3(cos * InnerBottomRadius, -half, sin * InnerBottomRadius);
                vertices[vert + 1] = new Vector3(cos * OuterBottomRadius, -half, sin * OuterBottomRadius);
                vert += 2;
            }

            // Top cap
            sideCounter = 0;
            while (vert < nbVerticesCap * 2)
            {
                sideCounter = sideCounter == nbSides ? 0 : sideCounter;

                float r = (float)(sideCounter++) / nbSides * _2pi;
                float cos = Mathf.Cos(r);
                float sin = Mathf.Sin(r);
                vertices[vert] = new Vector3(cos * InnerTopRadius, Height-half, sin * InnerTopRadius);
                vertices[vert + 1] = new Vector3(cos * OuterTopRadius, Height-half, sin * OuterTopRadius);
                vert += 2;
            }

            // Sides (out)
            sideCounter = 0;
            while (vert < nbVerticesCap * 2 + nbVerticesSides)
            {
                sideCounter = sideCounter == nbSides ? 0 : sideCounter;

                float r = (float)(sideCounter++) / nbSides * _2pi;
                float cos = Mathf.Cos(r);
                float sin = Mathf.Sin(r);
                // Wall rings pair vertices vertically instead, with the top edge at even indices
                // and the bottom edge at odd ones.
                vertices[vert] = new Vector3(cos * OuterTopRadius, Height-half, sin * OuterTopRadius);
                vertices[vert + 1] = new Vector3(cos * OuterBottomRadius, -half, sin * OuterBottomRadius);
                vert += 2;
            }

            // Sides (in)
            sideCounter = 0;
            while (vert < vertices.Length)
            {
                sideCounter = sideCounter == nbSides ? 0 : sideCounter;

                float r = (float)(sideCounter++) / nbSides * _2pi;
                float cos = Mathf.Cos(r);
                float sin = Mathf.Sin(r);
                vertices[vert] = new Vector3(cos * InnerTopRadius, Height-half, sin * InnerTopRadius);
                vertices[vert + 1] = new Vector3(cos * InnerBottomRadius, -half, sin * InnerBottomRadius);
                vert += 2;
            }
            #endregion

            #region Triangles
            // Counts quads over all four rings: nbSides per ring, each made of two triangles with
            // three indices. With 24 sides: 96 quads, 192 triangles, 576 indices.
            int nbQuads = nbSides * 4;
            int nbTriangles = nbQuads * 2;
            int nbIndices = nbTriangles * 3;
            int[] triangles = new int[nbIndices];

            int t = 0;

            // Bottom cap
            sideCounter = 0;

            while (sideCounter < nbSides)
            {
                // Each step joins pair sideCounter to the next pair as one quad of two triangles.
                // The bottom cap and inner wall list their corners in the reverse order of the top
                // cap and outer wall, so they face the opposite way.
                int current = sideCounter * 2;
                int next = sideCounter * 2 + 2;

                triangles[t++] = next + 1;
                triangles[t++] = next;
                triangles[t++] = current;

                triangles[t++] = current + 1;
                triangles[t++] = next + 1;
                triangles[t++] = current;

                sideCounter++;
            }

            // Top cap
            while (sideCounter < nbSides * 2)
            {
                // sideCounter keeps counting from nbSides, so the +2 offset moves indices onto the
                // top ring: with 24 sides, counter 24 gives current 50, the first top-cap vertex.
                // The +4 and +6 offsets below do the same for the wall rings, reaching 100 and
                // 150.
                int current = sideCounter * 2 + 2;
                int next = sideCounter * 2 + 4;

                triangles[t++] = current;
                triangles[t++] = next;
                triangles[t++] = next + 1;

                triangles[t++] = current;
                triangles[t++] = next + 1;
                triangles[t++] = current + 1;

                sideCounter++;
            }

            // Sides (out)
            while (sideCounter < nbSides * 3)
            {
                int current = sideCounter * 2 + 4;
                int next = sideCounter * 2 + 6;

                triangles[t++] = current;
                triangles[t++] = next;
                triangles[t++] = next + 1;

                triangles[t++] = current;
                triangles[t++] = next + 1;
                triangles[t++] = current + 1;

                sideCounter++;
            }

            // Sides (in)
            while (sideCounter < nbSides * 4)
            {
                int current = sideCounter * 2 + 6;
                int next = sideCounter * 2 + 8;

                triangles[t++] = next + 1;
                triangles[t++] = next;
                triangles[t++] = current;

                triangles[t++] = current + 1;
                triangles[t++] = next + 1;
                triangles[t++] = current;

                sideCounter++;
            }
            #endregion

            mesh.vertices = vertices;
            mesh.triangles = triangles;
            // Normals are derived from the triangles, and because caps and walls use separate
            // vertices, the rim edges stay sharp.
            mesh.RecalculateBounds();
            mesh.RecalculateNormals();
        }

        /// <summary>
        /// Reports only the bottom radii, x inner and y outer; the top radii can differ unless
        /// SetRadius set them.
        /// </summary>
        public Vector2 GetRadius()
        {
            return new Vector2(InnerBottomRadius, OuterBottomRadius);
        }

        /// <summary>
        /// Gives both caps the same radii without redrawing; Draw still lowers the inner value if
        /// it exceeds the outer one.
        /// </summary>
        public void SetRadius(float inRadius, float outRadius)
        {
            InnerBottomRadius = InnerTopRadius = inRadius;
            OuterBottomRadius = OuterTopRadius = outRadius;
        }

    }
}
