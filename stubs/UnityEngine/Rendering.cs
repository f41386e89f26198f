// A plain stand-in for the Unity engine, written for this project: renderers, cameras and
// the render assets (materials, shaders, textures, meshes) keep their settings. Nothing is drawn.

namespace UnityEngine
{
    public class Renderer : Component
    {
        private bool m_Enabled = true;
        private Material[] m_Materials = new Material[0];
        // As in Unity, material/materials give this renderer its own copies on first use; the
        // token tells a copy made for this renderer from one inherited by Instantiate.
        private readonly object m_Self = new object();
        private object m_InstancedFor;

        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }

        private void Instance()
        {
            if (m_InstancedFor == m_Self) return;
            Material[] own = new Material[m_Materials.Length];
            for (int i = 0; i < own.Length; i++)
                own[i] = m_Materials[i] == null ? null : new Material(m_Materials[i]);
            m_Materials = own;
            m_InstancedFor = m_Self;
        }

        /// <summary>This renderer's own first material; one is made when the renderer has none.</summary>
        public Material material
        {
            get
            {
                if (m_Materials.Length == 0) m_Materials = new Material[1];
                if (m_Materials[0] == null) m_Materials[0] = new Material((Shader)null);
                Instance();
                return m_Materials[0];
            }
            set
            {
                Instance();
                if (m_Materials.Length == 0) m_Materials = new Material[1];
                m_Materials[0] = value;
            }
        }

        public Material[] materials
        {
            get { Instance(); return (Material[])m_Materials.Clone(); }
            set { m_Materials = value == null ? new Material[0] : (Material[])value.Clone(); m_InstancedFor = m_Self; }
        }

    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
        public Transform[] bones { get; set; } = new Transform[0];
        public Mesh sharedMesh { get; set; }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60f;
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;

        public int pixelWidth { get { return Screen.width; } }
        public int pixelHeight { get { return Screen.height; } }
        public float aspect { get { return (float)Screen.width / Screen.height; } }

        /// <summary>The first enabled camera whose object is tagged "MainCamera", or null.</summary>
        public static Camera main
        {
            get
            {
                foreach (Object o in Object.FindObjectsOfType(typeof(Camera)))
                {
                    Camera cam = o as Camera;
                    if (cam != null && cam.enabled && cam.gameObject.tag == "MainCamera")
                        return cam;
                }
                return null;
            }
        }

        /// <summary>The half sizes of the view in world units at the given depth.</summary>
        private void HalfView(float depth, out float halfWidth, out float halfHeight)
        {
            halfHeight = orthographic ? orthographicSize : depth * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            halfWidth = halfHeight * aspect;
        }

        /// <summary>Pixels from the bottom left; z is the distance in front of the camera.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float halfWidth, halfHeight;
            HalfView(local.z, out halfWidth, out halfHeight);
            if (halfWidth == 0f || halfHeight == 0f) return new Vector3(pixelWidth * 0.5f, pixelHeight * 0.5f, local.z);
            return new Vector3((local.x / halfWidth + 1f) * 0.5f * pixelWidth,
                               (local.y / halfHeight + 1f) * 0.5f * pixelHeight,
                               local.z);
        }
    }

    public class Shader : Object
    {
        /// <summary>A shader with that name; there is no shader library to miss.</summary>
        public static Shader Find(string name)
        {
            Shader s = new Shader();
            s.name = name;
            return s;
        }
    }

    public class Material : Object
    {
        private readonly System.Collections.Generic.Dictionary<string, Color> m_Colors = new System.Collections.Generic.Dictionary<string, Color>();
        private readonly System.Collections.Generic.Dictionary<string, Texture> m_Textures = new System.Collections.Generic.Dictionary<string, Texture>();

        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source)
        {
            if (source == null) return;
            shader = source.shader;
            name = source.name;
            foreach (var kv in source.m_Colors) m_Colors[kv.Key] = kv.Value;
            foreach (var kv in source.m_Textures) m_Textures[kv.Key] = kv.Value;
            renderQueue = source.renderQueue;
        }

        public Shader shader { get; set; }
        public int renderQueue { get; set; } = -1;

        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }

        public void SetColor(string propertyName, Color color) { m_Colors[propertyName] = color; }
        public Color GetColor(string propertyName)
        {
            Color c;
            return m_Colors.TryGetValue(propertyName, out c) ? c : Color.white;
        }
        public void SetTexture(string propertyName, Texture texture) { m_Textures[propertyName] = texture; }
        public Texture GetTexture(string propertyName)
        {
            Texture t;
            return m_Textures.TryGetValue(propertyName, out t) ? t : null;
        }
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public class Texture2D : Texture
    {
        private byte[] m_Data = new byte[0];

        public Texture2D(int width, int height) { this.width = width; this.height = height; }

        /// <summary>Keeps the bytes; the size is read from a PNG header when there is one.</summary>
        public bool LoadImage(byte[] data)
        {
            m_Data = data == null ? new byte[0] : (byte[])data.Clone();
            if (m_Data.Length >= 24 && m_Data[0] == 0x89 && m_Data[1] == (byte)'P' && m_Data[2] == (byte)'N' && m_Data[3] == (byte)'G')
            {
                width = (m_Data[16] << 24) | (m_Data[17] << 16) | (m_Data[18] << 8) | m_Data[19];
                height = (m_Data[20] << 24) | (m_Data[21] << 16) | (m_Data[22] << 8) | m_Data[23];
            }
            return true;
        }
    }

    public class Mesh : Object
    {
    }
}
