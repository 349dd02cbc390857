/*
 * Builds a box mesh centred on the object's origin from Length, Width and Height, and maps every
 * face to the whole texture. Init finds or adds the renderer and filter, gives the renderer Mat
 * and keeps the filter's mesh. Draw calls Init itself when no mesh is kept yet, so a caller may
 * call Draw alone. Draw runs only when it is called.
 */
using UnityEngine;
namespace Melmeria.Parts
{
    public class Box : Part
    {

        new MeshRenderer renderer;
        MeshFilter filter;
        Mesh mesh;
        public float Length = 1f;
        public float Width = 1f;
        public float Height = 1f;

        public override void Init()
        {
            // Existing components are reused, so calling Init again adds no duplicates.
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
                // filter.mesh gives this object its own mesh instance, so rebuilding it leaves
                // other users of the same asset unchanged.
                mesh = filter.mesh;
            }
        }

        public override void Draw()
        {
            if (mesh == null)
                Init();

            mesh.Clear();

            // Each corner lies half a size from the centre; Length 2 with Height 1 and Width 1
            // puts p0 at (-1, -0.5, 0.5).
            Vector3 p0 = new Vector3(-Length * .5f, -Height * .5f, Width * .5f);
            Vector3 p1 = new Vector3(Length * .5f, -Height * .5f, Width * .5f);
            Vector3 p2 = new Vector3(Length * .5f, -Height * .5f, -Width * .5f);
            Vector3 p3 = new Vector3(-Length * .5f, -Height * .5f, -Width * .5f);

            Vector3 p4 = new Vector3(-Length * .5f, Height * .5f, Width * .5f);
            Vector3 p5 = new Vector3(Length * .5f, Height * .5f, Width * .5f);
            Vector3 p6 = new Vector3(Length * .5f, Height * .5f, -Width * .5f);
            Vector3 p7 = new Vector3(-Length * .5f, Height * .5f, -Width * .5f);

            // Each face has its own four corners, 24 in all, so normals stay flat per face.
            Vector3[] vertices = new Vector3[]
            {
                p0, p1, p2, p3,
                p7, p4, p0, p3,
                p4, p5, p1, p0,
                p6, p7, p3, p2,
                p5, p6, p2, p1,
                p7, p6, p5, p4
            };


            Vector2 uv00 = new Vector2(0f, 0f);
            Vector2 uv10 = new Vector2(1f, 0f);
            Vector2 uv01 = new Vector2(0f, 1f);
            Vector2 uv11 = new Vector2(1f, 1f);

            // Every face gives its four corners the texture corners in the same order, so each
            // face shows the whole texture once.
            Vector2[] UVs = new Vector2[]
            {
                uv11, uv01, uv00, uv10,
                uv11, uv01, uv00, uv10,
                uv11, uv01, uv00, uv10,
                uv11, uv01, uv00, uv10,
                uv11, uv01, uv00, uv10,
                uv11, uv01, uv00, uv10,

            };
            // Each quad is split into two triangles that start at its fourth vertex.
            int[] triangles = new int[]
            {
                3, 1, 0,
                3, 2, 1,
                7, 5, 4,
                7, 6, 5,
                11, 9, 8,
                11, 10, 9,
                15, 13, 12,
                15, 14, 13,
                19, 17, 16,
                19, 18, 17,
                23, 21, 20,
                23, 22, 21
            };

            mesh.vertices = vertices;
            // The uv array must have one entry per vertex, 24 here, and is set after the vertices.
            mesh.uv = UVs;
            mesh.triangles = triangles;
            mesh.RecalculateBounds();
            mesh.RecalculateNormals();
        }
    }
}
