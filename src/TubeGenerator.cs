/*
 * A procedural tube component. Start adds a MeshRenderer and a MeshFilter, applies Mat, keeps the
 * filter's mesh and draws once, and Update then calls draw on every frame. draw fills four rings
 * of vertices (bottom cap, top cap, outer wall, inner wall), a matching normal array and the
 * triangle list, then hands all three to the mesh. Radius and side-count fields can be edited at
 * run time and show on the next frame.
 */
using UnityEngine;

/// <summary>
/// Builds the same four-ring tube as Melmeria.Parts.Tube, but with the bottom at y = 0 and the top
/// at y = height. It fills in normals explicitly and rebuilds the mesh every frame.
/// </summary>
public class TubeGenerator : MonoBehaviour {

    public Material Mat;

    public float height = 1;
    public int nbSides = 24;
    public float InnerBottomRadius = 0.5f;
    public float OuterBottomRadius = 1f;
    public float InnerTopRadius = 0.5f;
    public float OuterTopRadius = 1f;
    
    private int nbVerticesCap;
    private int nbVerticesSides;
    private Renderer renderer;
    private MeshFilter filter;
    /// <summary>
    /// Assigned only in Start, and draw uses it without a null check, so draw must not run before
    /// Start.
    /// </summary>
    private Mesh mesh;


    public void draw()
    {
        mesh.Clear();
        // Each ring holds nbSides pairs plus a repeated angle-zero pair that closes the seam; 24
        // sides give 50 vertices per ring and 200 in all.
        nbVerticesCap = nbSides * 2 + 2;
        nbVerticesSides = nbSides * 2 + 2;
        // Clamps and overwrites the public fields: an inner radius above the outer one becomes the
        // outer minus 0.1, so inner 1.5 with outer 1 gives 0.9, and it stays that way on later
        // frames.
        InnerBottomRadius = InnerBottomRadius > OuterBottomRadius ? OuterBottomRadius - 0.1f : InnerBottomRadius;
        InnerTopRadius = InnerTopRadius > OuterTopRadius ? OuterTopRadius - 0.1f : InnerTopRadius;


        #region Vertices
        Vector3[] vertices = new Vector3[nbVerticesCap * 2 + nbVerticesSides * 2];
        int vert = 0;
        float _2pi = Mathf.PI * 2f;

        // Bottom cap
        int sideCounter = 0;
        while (vert < nbVerticesCap)
        {
            // Wrapping the counter makes the last pair of the ring reuse angle zero.
            sideCounter = sideCounter == nbSides ? 0 : sideCounter;

            float r = (float)(sideCounter++) / nbSides * _2pi;
            float cos = Mathf.Cos(r);
            float sin = Mathf.Sin(r);
            // Cap rings put inner vertices at even indices and outer ones at odd indices; the wall
            // rings below put the top at even and the bottom at odd.
            vertices[vert] = new Vector3(cos * InnerBottomRadius, 0, sin * InnerBottomRadius);
            vertices[vert + 1] = new Vector3(cos * OuterBottomRadius, 0, sin * OuterBottomRadius);
            vert += 2;
        }

        // Top cap
        sideCounter= 0;
        while (vert < nbVerticesCap * 2)
        {
            sideCounter = sideCounter == nbSides ? 0 : sideCounter;

            float r = (float)(sideCounter++) / nbSides * _2pi;
            float cos = Mathf.Cos(r);
            float sin = Mathf.Sin(r);
            vertices[vert] = new Vector3(cos * InnerTopRadius, height, sin * InnerTopRadius);
            vertices[vert + 1] = new Vector3(cos * OuterTopRadius, height, sin * OuterTopRadius);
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
            vertices[vert] = new Vector3(cos * OuterTopRadius, height, sin * OuterTopRadius);
            vertices[vert + 1] = new Vector3(cos * OuterBottomRadius,0, sin * OuterBottomRadius);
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
            vertices[vert] = new Vector3(cos * InnerTopRadius, height, sin * InnerTopRadius);
            vertices[vert + 1] = new Vector3(cos * InnerBottomRadius,0, sin * InnerBottomRadius);
            vert += 2;
        }
        #endregion


        #region Normales
        Vector3[] normales = new Vector3[vertices.Length];

        // Normals follow the same four-ring order as the vertices, so their index ranges must stay
        // in step with the vertex loops.
        vert = 0;
        while (vert < nbVerticesCap)
        {
            normales[vert++] = Vector3.down;
        }
        while (vert < nbVerticesCap * 2)
        {
            normales[vert++] = Vector3.up;
        }

        sideCounter = 0;
        while (vert < nbVerticesCap * 2 + nbVerticesSides)
        {
            sideCounter = sideCounter == nbSides ? 0 : sideCounter;

            float r = (float)(sideCounter++) / nbSides * _2pi;
            // Outer-wall normals point radially away from the axis, and the top and bottom vertex
            // of a pair share the same unit vector; angle zero gives (1, 0, 0).
            normales[vert] = new Vector3(Mathf.Cos(r), 0f, Mathf.Sin(r));
            normales[vert + 1] = normales[vert];
            vert += 2;
        }

        sideCounter = 0;
        while (vert < vertices.Length)
        {
            sideCounter = sideCounter == nbSides ? 0 : sideCounter;

            float r = (float)(sideCounter++) / nbSides * _2pi;
            // Inner-wall normals are negated so they point toward the axis.
            normales[vert] = -new Vector3(Mathf.Cos(r), 0f, Mathf.Sin(r));
            normales[vert + 1] = normales[vert];
            vert += 2;
        }
        #endregion

        #region Triangles
        int nbQuads = nbSides * 4;
        int nbTriangles = nbQuads * 2;
        int nbIndices = nbTriangles * 3;
        int[] triangles = new int[nbIndices];

        int t = 0;

        // Bottom cap
        sideCounter = 0;

        while (sideCounter < nbSides)
        {
            // Each step joins this pair and the next as one quad. The bottom cap and inner wall
            // reverse the corner order used by the top cap and outer wall, so they face the
            // opposite way.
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
            // The counter continues from nbSides, so the +2, +4 and +6 offsets land on each later
            // ring: with 24 sides, counters 24, 48 and 72 give 50, 100 and 150.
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
        mesh.normals = normales;
        mesh.triangles = triangles;
        mesh.RecalculateBounds();
        mesh.RecalculateNormals();
    }

    // Use this for initialization
    void Start () {

        renderer = gameObject.AddComponent<MeshRenderer>();
        renderer.material = Mat;
        filter = gameObject.AddComponent<MeshFilter>();
        mesh = filter.mesh;
        draw();
    }
	
	// Update is called once per frame
	void Update () {

        // Rebuilding here makes inspector edits to the fields take effect on the next frame.
        draw();

    }
}
