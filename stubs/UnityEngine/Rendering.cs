// Plain stand-in for the Unity engine (UnityEngine): only what this project calls.
using System.Collections.Generic;

namespace UnityEngine
{
    // Nothing is drawn: these keep the values that the game sets and reads back.
    public enum LightType { Directional = 1, Point = 2 }
    public enum LightShadows { None, Hard }
    public enum LightRenderMode { Auto }
    public enum FogMode { Linear = 1, Exponential, ExponentialSquared }

    public class Light : Behaviour
    {
        public LightType type = LightType.Point;
        public Color color = Color.white;
        public float intensity = 1f;
        public LightShadows shadows = LightShadows.None;
        public float shadowStrength = 1f;
        public float shadowNormalBias = 0.4f;
        public int cullingMask = -1;
        public LightRenderMode renderMode = LightRenderMode.Auto;
    }

    public static class RenderSettings
    {
        public static Color ambientLight = new Color(0.212f, 0.227f, 0.259f, 1f);
        public static bool fog;
        public static Color fogColor = new Color(0.5f, 0.5f, 0.5f, 1f);
        public static FogMode fogMode = FogMode.ExponentialSquared;
        public static float fogDensity = 0.01f;
        public static float fogStartDistance = 0f;
        public static float fogEndDistance = 300f;
    }

    public static class QualitySettings
    {
        public static string[] names = { "Very Low", "Low", "Medium", "High", "Very High", "Ultra" };
        static int level = 5;

        public static int GetQualityLevel() { return level; }
        public static void SetQualityLevel(int index) { SetQualityLevel(index, true); }
        public static void SetQualityLevel(int index, bool applyExpensiveChanges) { level = Mathf.Clamp(index, 0, names.Length - 1); }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
    }

    public class Canvas : Behaviour
    {
    }

    public class Shader : Object
    {
        static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();

        Shader() { }

        // Every name is found: the same Shader object comes back for the same name.
        public static Shader Find(string name)
        {
            // Unity returns null when no shader of that name is included, but this stub never
            // does.
            if (!shaders.ContainsKey(name))
                shaders[name] = new Shader { name = name };
            return shaders[name];
        }
    }

    public class Material : Object
    {
        public Shader shader;
        Dictionary<string, Color> colors = new Dictionary<string, Color>();
        Dictionary<string, float> floats = new Dictionary<string, float>();
        Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

        public Material(Shader shader) { this.shader = shader; }

        public Material(Material source)
        {
            shader = source.shader;
            name = source.name;
            colors = new Dictionary<string, Color>(source.colors);
            floats = new Dictionary<string, float>(source.floats);
            textures = new Dictionary<string, Texture>(source.textures);
        }

        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }

        public void SetColor(string name, Color value) { colors[name] = value; }
        public void SetFloat(string name, float value) { floats[name] = value; }
        public void SetTexture(string name, Texture value) { textures[name] = value; }
        public Texture GetTexture(string name) { Texture value; return textures.TryGetValue(name, out value) ? value : null; }
    }

    public class Texture : Object
    {
        protected Texture() { }
    }

    public class Texture2D : Texture
    {
        /// <summary>
        /// The width and height are dropped and no pixels or size are kept, whereas Unity creates a
        /// texture of that size.
        /// </summary>
        public Texture2D(int width, int height) { }
    }

    public class Sprite : Object
    {
        /// <summary>
        /// Nothing sets this, so it stays a zero Rect, whereas a Unity sprite reports its area
        /// within its texture.
        /// </summary>
        public Rect rect { get; private set; }

        // Stand-in: a blank placeholder sprite with only a name.
        public Sprite(string name) { this.name = name; }
    }

    public class Mesh : Object
    {
        Vector3[] m_Vertices = new Vector3[0];
        Vector3[] m_Normals = new Vector3[0];
        Color[] m_Colors = new Color[0];
        int[] m_Triangles = new int[0];

        // As in Unity, the arrays are copied in and out.
        public Vector3[] vertices { get { return (Vector3[])m_Vertices.Clone(); } set { m_Vertices = (Vector3[])value.Clone(); } }
        public Vector3[] normals { get { return (Vector3[])m_Normals.Clone(); } set { m_Normals = (Vector3[])value.Clone(); } }
        public Color[] colors { get { return (Color[])m_Colors.Clone(); } set { m_Colors = (Color[])value.Clone(); } }
        /// <summary>
        /// No checks are made here, whereas Unity rejects a triangle array whose length is not a
        /// multiple of three or whose indices point past the vertices.
        /// </summary>
        public int[] triangles { get { return (int[])m_Triangles.Clone(); } set { m_Triangles = (int[])value.Clone(); } }

        internal Mesh Copy()
        {
            return new Mesh { name = name, m_Vertices = m_Vertices, m_Normals = m_Normals, m_Colors = m_Colors, m_Triangles = m_Triangles };
        }
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;
        [System.NonSerialized] Mesh ownMesh;

        // As in Unity, the first read of mesh swaps in a copy of the shared mesh that this filter owns.
        public Mesh mesh
        {
            get
            {
                if (sharedMesh != null && sharedMesh != ownMesh)
                    sharedMesh = ownMesh = sharedMesh.Copy();
                return sharedMesh;
            }
            set { sharedMesh = ownMesh = value; }
        }
    }

    public class Renderer : Component
    {
        Material[] m_Materials = new Material[0];

        public Material sharedMaterial
        {
            get { return m_Materials.Length > 0 ? m_Materials[0] : null; }
            set { sharedMaterials = new[] { value }; }
        }

        public Material[] sharedMaterials
        {
            get { return (Material[])m_Materials.Clone(); }
            set { m_Materials = (Material[])value.Clone(); }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class Collider : Component
    {
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
    }

    // Nothing is drawn: playing has no effect.
    public class ParticleSystem : Component
    {
        public void Play() { }
    }
}
