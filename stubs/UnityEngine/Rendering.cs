// Stand-in for the engine's (Unity's) rendering data: materials, renderers, meshes and textures.
// Nothing is drawn; the data is kept so that a run can show it.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Shader : Object
    {
        /// <summary>
        /// Any name gives a new shader carrying that name, unlike Unity, where Find returns null
        /// for a shader it cannot find.
        /// </summary>
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
        readonly HashSet<string> keywords = new HashSet<string>();

        public Material(Shader shader)
        {
            name = shader.name;
        }

        public Material(Material source)
        {
            name = source.name;
            colors = new Dictionary<string, Color>(source.colors);
            floats = new Dictionary<string, float>(source.floats);
            textures = new Dictionary<string, Texture>(source.textures);
            offsets = new Dictionary<string, Vector2>(source.offsets);
            keywords = new HashSet<string>(source.keywords);
        }

        public Texture mainTexture
        {
            get { return GetTexture("_MainTex"); }
            set { SetTexture("_MainTex", value); }
        }

        public void SetColor(string property, Color value) => colors[property] = value;
        public Color GetColor(string property) => colors.TryGetValue(property, out Color c) ? c : new Color(0, 0, 0, 0);
        public void SetFloat(string property, float value) => floats[property] = value;
        public float GetFloat(string property) => floats.TryGetValue(property, out float f) ? f : 0f;
        public void SetTexture(string property, Texture value) => textures[property] = value;
        public Texture GetTexture(string property) => textures.TryGetValue(property, out Texture t) ? t : null;
        public void SetTextureOffset(string property, Vector2 value) => offsets[property] = value;
        public Vector2 GetTextureOffset(string property) => offsets.TryGetValue(property, out Vector2 v) ? v : new Vector2(0, 0);
        public void EnableKeyword(string keyword) => keywords.Add(keyword);
        public bool IsKeywordEnabled(string keyword) => keywords.Contains(keyword);
    }

    public class Renderer : Component
    {
        Material shared;
        bool instanced;

        public bool enabled = true;

        public Material sharedMaterial
        {
            get { return shared; }
            set
            {
                shared = value;
                instanced = false;
            }
        }

        /// <summary>Gives this renderer its own copy of its material on first use.</summary>
        public Material material
        {
            get
            {
                if (!instanced && shared != null)
                {
                    shared = new Material(shared) { name = shared.name + " (Instance)" };
                    instanced = true;
                }
                return shared;
            }
            set { sharedMaterial = value; }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class LineRenderer : Renderer
    {
        Vector3[] points = new Vector3[0];

        public int positionCount
        {
            get { return points.Length; }
            set { Array.Resize(ref points, value); }
        }

        public void SetPosition(int index, Vector3 position) => points[index] = position;
        public Vector3 GetPosition(int index) => points[index];
    }

    public class MeshFilter : Component
    {
        Mesh shared;
        bool instanced;

        public Mesh sharedMesh
        {
            get { return shared; }
            set
            {
                shared = value;
                instanced = false;
            }
        }

        public Mesh mesh
        {
            get
            {
                if (!instanced)
                {
                    shared = shared == null ? new Mesh() : shared.copy();
                    instanced = true;
                }
                return shared;
            }
        }
    }

    public struct Bounds
    {
        public Vector3 min, max;

        public Vector3 size => max - min;
    }

    public class Mesh : Object
    {
        Vector3[] vertexList = new Vector3[0];
        int[] triangleList = new int[0];

        public Vector2[] uv = new Vector2[0];
        public Vector3[] normals = new Vector3[0];
        public Bounds bounds;

        /// <summary>
        /// The getter hands back the stored array itself, so writing into its elements changes the
        /// mesh at once, whereas Unity returns a copy that must be assigned back.
        /// </summary>
        public Vector3[] vertices
        {
            get { return vertexList; }
            set { vertexList = value; }
        }

        /// <summary>Refuses an index past the vertices, as the engine does.</summary>
        public int[] triangles
        {
            get { return triangleList; }
            set
            {
                if (value.Any(i => i < 0 || i >= vertexList.Length))
                {
                    Debug.LogError("Mesh.triangles: some indices are referencing out of bounds vertices.");
                    return;
                }
                triangleList = value;
            }
        }

        public int vertexCount => vertexList.Length;

        /// <summary>
        /// A shallow clone, so the copy starts out sharing its vertex, triangle, uv and normal
        /// arrays with the original. An element written through one mesh shows in the other until
        /// that array is replaced, unlike Unity's instanced mesh, which has its own data.
        /// </summary>
        internal Mesh copy() => (Mesh)MemberwiseClone();

        public void Clear()
        {
            vertexList = new Vector3[0];
            triangleList = new int[0];
            uv = new Vector2[0];
            normals = new Vector3[0];
        }

        public void RecalculateBounds()
        {
            bounds = vertexList.Length == 0 ? new Bounds()
                : new Bounds { min = vertexList.Aggregate(Vector3.Min), max = vertexList.Aggregate(Vector3.Max) };
        }

        public void RecalculateNormals()
        {
            var sums = new Vector3[vertexList.Length];
            for (int t = 0; t + 2 < triangleList.Length; t += 3)
            {
                int a = triangleList[t], b = triangleList[t + 1], c = triangleList[t + 2];
                Vector3 n = Vector3.Cross(vertexList[b] - vertexList[a], vertexList[c] - vertexList[a]).normalized;
                sums[a] += n;
                sums[b] += n;
                sums[c] += n;
            }
            normals = sums.Select(n => n.normalized).ToArray();
        }
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }

        public override string ToString() => name + " " + width + "x" + height;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public class RenderTexture : Texture
    {
        bool created;

        /// <summary>
        /// The depth argument is ignored, while Unity uses it as the bit count of the depth buffer.
        /// </summary>
        public RenderTexture(int width, int height, int depth)
        {
            this.width = width;
            this.height = height;
            name = "RenderTexture";
        }

        public bool IsCreated() => created;
        public bool Create() => created = true;
        public void Release() => created = false;

        public override string ToString() => base.ToString() + (created ? "" : " (released)");
    }
}
