// Stand-in for the Unity engine: drawing types (GUI, Graphics, QualitySettings, textures, materials, meshes, renderers); they keep their values and draw nothing.
namespace UnityEngine
{
    public class GUI
    {
        public static Color color { get; set; } = Color.white;

        public static void BeginGroup(Rect position)
        {
        }

        public static void EndGroup()
        {
        }

        public static void Label(Rect position, string text)
        {
        }

        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode)
        {
        }

        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend)
        {
        }
    }

    public class Graphics
    {
        public static void DrawMeshNow(Mesh mesh, Vector3 position, Quaternion rotation)
        {
        }
    }

    public class QualitySettings
    {
        public static AnisotropicFiltering anisotropicFiltering { get; set; } = AnisotropicFiltering.Enable;
    }

    public enum AnisotropicFiltering
    {
        Disable = 0,
        Enable = 1,
    }

    public enum ScaleMode
    {
        StretchToFill = 0,
        ScaleAndCrop = 1,
        ScaleToFit = 2,
    }

    public enum HideFlags
    {
        None = 0,
        HideInHierarchy = 1,
        HideInInspector = 2,
        DontSave = 52,
    }

    public enum FontStyle
    {
        Normal = 0,
        Bold = 1,
        Italic = 2,
        BoldAndItalic = 3,
    }

    public class Font : Object
    {
    }

    public class Texture : Object
    {
        internal int mWidth;
        internal int mHeight;

        public virtual int width
        {
            get { return mWidth; }
        }

        public virtual int height
        {
            get { return mHeight; }
        }
    }

    // A blank texture of the given size (no pixels are kept).
    public class Texture2D : Texture
    {
        public Texture2D()
        {
        }

        public Texture2D(int width, int height)
        {
            mWidth = width;
            mHeight = height;
        }
    }

    public class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth)
        {
            mWidth = width;
            mHeight = height;
            this.depth = depth;
        }

        public int depth { get; set; }
    }

    public class Shader : Object
    {
        // Every shader "exists": a named blank one.
        public static Shader Find(string name)
        {
            // A name that matches no shader still gives a shader here, whereas Unity's Shader.Find
            // returns null for it.
            Shader shader = new Shader();
            shader.name = name;
            return shader;
        }
    }

    public class Material : Object
    {
        private readonly System.Collections.Generic.Dictionary<string, object> mProperties = new System.Collections.Generic.Dictionary<string, object>();

        public Material(Shader shader)
        {
            this.shader = shader;
        }

        public Shader shader { get; set; }

        public bool HasProperty(string propertyName)
        {
            // True only after SetTexture or SetColor used that name on this material. In Unity it
            // is true when the shader declares the property.
            return mProperties.ContainsKey(propertyName);
        }

        public void SetTexture(string propertyName, Texture texture)
        {
            mProperties[propertyName] = texture;
        }

        public void SetColor(string propertyName, Color color)
        {
            mProperties[propertyName] = color;
        }

        // Black with no alpha when the colour was never set.
        public Color GetColor(string propertyName)
        {
            object value;
            return mProperties.TryGetValue(propertyName, out value) ? (Color)value : default(Color);
        }

        public bool SetPass(int pass)
        {
            return true;
        }
    }

    public class Mesh : Object
    {
        public Vector3[] vertices { get; set; } = new Vector3[0];
        public Vector2[] uv { get; set; } = new Vector2[0];
        public int[] triangles { get; set; } = new int[0];

        public void Clear()
        {
            vertices = new Vector3[0];
            uv = new Vector2[0];
            triangles = new int[0];
        }

        public void RecalculateNormals()
        {
        }

        public void RecalculateBounds()
        {
        }

        public void Optimize()
        {
        }
    }

    public class MeshFilter : Component
    {
        public Mesh mesh { get; set; }
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        private Material mMaterial;

        // Setting it gives a renderer without a shared material that one too, as in Unity.
        public Material material
        {
            // This returns the stored material, or null if none was set, even when sharedMaterial
            // is set. Unity's getter instead makes and returns a per-renderer copy of the shared
            // material.
            get { return mMaterial; }
            set
            {
                mMaterial = value;
                if (!sharedMaterial)
                    sharedMaterial = value;
            }
        }

        public Material sharedMaterial { get; set; }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class LineRenderer : Renderer
    {
    }
}
