/*
 * Builds a box mesh with one end at the local origin, reaching Length along x and centred on y and
 * z. It rebuilds the mesh from the public sizes on every frame, so size changes show at once.
 * Start adds a renderer and filter and keeps the filter's mesh, which draw reuses, so Start must
 * run before draw.
 */
using UnityEngine;

public class BoxGenerator : MonoBehaviour {

    public Material Mat;
    new MeshRenderer renderer;
    MeshFilter filter;
    Mesh mesh;
    public float Length = 10f;
    public float Width = 1f;
    public float Height = 1f;

    public void draw()
    {
        // Clear empties the old data, so the new triangles are never checked against the previous
        // vertex array.
        mesh.Clear();

        Vector3 p0 = new Vector3(0, -Height * .5f, Width *.5f);
        Vector3 p1 = new Vector3(Length, -Height * .5f, Width *.5f);
        Vector3 p2 = new Vector3(Length, -Height * .5f, -Width *.5f);
        Vector3 p3 = new Vector3(0, -Height * .5f, -Width * .5f);

        Vector3 p4 = new Vector3(0, Height * .5f, Width * .5f);
        Vector3 p5 = new Vector3(Length, Height * .5f, Width * .5f);
        Vector3 p6 = new Vector3(Length, Height * .5f, -Width * .5f);
        Vector3 p7 = new Vector3(0, Height * .5f, -Width * .5f);

        // Each face has its own four corners, 24 in all, so the recalculated normals stay flat per
        // face instead of being averaged across edges.
        Vector3[] vertices = new Vector3[]
        {
                p0, p1, p2, p3,
                p7, p4, p0, p3,
                p4, p5, p1, p0,
                p6, p7, p3, p2,
                p5, p6, p2, p1,
                p7, p6, p5, p4
        };

        // Each group of four vertices is split into two triangles that both start at its fourth
        // vertex; the first face uses 3,1,0 and 3,2,1.
        int[] triangles = new int[]
        {
            3,1,0,
            3,2,1,
            7,5,4,
            7,6,5,
            11,9,8,
            11,10,9,
            15,13,12,
            15,14,13,
            19,17,16,
            19,18,17,
            23,21,20,
            23,22,21
        };

        mesh.vertices = vertices;
        mesh.triangles = triangles;
        mesh.RecalculateBounds();
        mesh.RecalculateNormals();
    }

    // Use this for initialization
    void Start () {
       renderer  = gameObject.AddComponent<MeshRenderer>();
        renderer.material = Mat;
        filter = gameObject.AddComponent<MeshFilter>();
        mesh = filter.mesh;
        draw();
	}
	
	// Update is called once per frame
	void Update () {
        draw();
	}
}
