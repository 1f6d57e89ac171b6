// Stands in for the Unity engine: cameras, shaders, materials, textures, renderers, lightmaps and
// particles. Nothing is drawn; each keeps the state scripts set so it can be read back.
// After each frame every enabled Camera "renders": its object's scripts get
// OnRenderImage(source, destination), destination being null (the screen), and Graphics.Blit
// notes on the destination which material drew it.
// Camera.main is the first enabled camera tagged "MainCamera".
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        // Unity's defaults: an orthographic half-height of 5 units, a perspective field of view of 60 degrees.
        const float OrthographicSize = 5, FieldOfView = 60;
        [SerializeField] Color m_BackgroundColor = new Color(0.19f, 0.3f, 0.47f, 0);
        [SerializeField] bool m_Orthographic;
        RenderTexture frame;

        public static Camera main
        {
            get
            {
                foreach (var go in Engine.sceneObjects)
                    if (go.activeInHierarchy && go.CompareTag("MainCamera"))
                        foreach (var c in go.components) if (c is Camera cam && cam.enabled && !cam.destroyed) return cam;
                return null;
            }
        }

        public Color backgroundColor { get { return m_BackgroundColor; } set { m_BackgroundColor = value; } }
        public bool orthographic { get { return m_Orthographic; } set { m_Orthographic = value; } }

        // Half the view's height and width at distance z in front of the camera.
        void HalfView(float z, out float hw, out float hh)
        {
            // The half-height and field of view are fixed in this stub, whereas Unity reads them
            // from the camera's settable orthographicSize and fieldOfView.
            hh = m_Orthographic ? OrthographicSize : z * MathF.Tan(FieldOfView * Mathf.Deg2Rad / 2);
            hw = hh * Screen.width / Screen.height;
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            HalfView(position.z, out var hw, out var hh);
            var local = new Vector3((position.x / Screen.width - 0.5f) * 2 * hw, (position.y / Screen.height - 0.5f) * 2 * hh, position.z);
            return transform.position + transform.rotation * local;
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            var local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            HalfView(local.z, out var hw, out var hh);
            if (hh == 0) return new Vector3(0.5f, 0.5f, local.z);
            return new Vector3(local.x / (2 * hw) + 0.5f, local.y / (2 * hh) + 0.5f, local.z);
        }

        internal override void Render()
        {
            if (!enabled) return;
            frame = frame ?? new RenderTexture(Screen.width, Screen.height, 24);
            bool effect = false;
            foreach (var c in go.components.ToArray())
                if (c is MonoBehaviour mb && mb.enabled && mb.awoken && Engine.Send(mb, "OnRenderImage", frame, null)) effect = true;
            if (!effect) Graphics.Blit(frame, null);
        }
    }

    public class Shader : Object
    {
        static readonly Dictionary<string, int> ids = new Dictionary<string, int>();
        static readonly Dictionary<int, Vector4> vectors = new Dictionary<int, Vector4>();
        static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();

        internal static void Reset() { vectors.Clear(); shaders.Clear(); }

        public static int PropertyToID(string name)
        {
            if (!ids.TryGetValue(name, out var id)) ids[name] = id = ids.Count + 1;
            return id;
        }

        public static void SetGlobalVector(int nameID, Vector4 value) { vectors[nameID] = value; }
        public static Vector4 GetGlobalVector(int nameID) { return vectors.TryGetValue(nameID, out var v) ? v : default(Vector4); }
        public static Vector4 GetGlobalVector(string name) { return GetGlobalVector(PropertyToID(name)); }

        public static Shader Find(string name)
        {
            // Any name gives a shader here, made on first request, whereas Unity's Shader.Find
            // returns null for a shader it can't find.
            if (!shaders.TryGetValue(name, out var s)) shaders[name] = s = new Shader { name = name };
            return s;
        }
    }

    public class Material : Object
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        public Material(Shader shader) { this.shader = shader; name = shader?.name; }
        public Shader shader { get; }
        public void SetFloat(string name, float value) { floats[name] = value; }
        public float GetFloat(string name) { return floats.TryGetValue(name, out var v) ? v : 0; }
    }

    public class Texture2D : Object
    {
        /// <summary>
        /// The size is ignored in this stub, while a Unity texture keeps its width and height.
        /// </summary>
        public Texture2D(int width, int height) { }
    }

    public class RenderTexture : Object
    {
        internal Material drawnWith;
        /// <summary>
        /// Width, height and depth are ignored here, while a Unity render texture keeps them.
        /// </summary>
        public RenderTexture(int width, int height, int depth) { }
    }

    public static class Graphics
    {
        internal static readonly RenderTexture screen = new RenderTexture(0, 0, 0);

        public static void Blit(RenderTexture source, RenderTexture dest) { Blit(source, dest, null); }

        /// <summary>
        /// No pixels are copied in this stub, unlike Unity, which draws the source into the
        /// destination through the material.
        /// </summary>
        public static void Blit(RenderTexture source, RenderTexture dest, Material mat)
        {
            (dest ?? screen).drawnWith = mat;
        }
    }

    public class Renderer : Component
    {
        [SerializeField] bool m_Enabled = true;
        [SerializeField] int m_LightmapIndex = -1;
        [SerializeField] Vector4 m_LightmapScaleOffset = new Vector4(1, 1, 0, 0);
        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
        public int lightmapIndex { get { return m_LightmapIndex; } set { m_LightmapIndex = value; } }
        public Vector4 lightmapScaleOffset { get { return m_LightmapScaleOffset; } set { m_LightmapScaleOffset = value; } }
    }

    // Keeps the points its object passed through in the last `time` seconds while enabled.
    public class TrailRenderer : Renderer
    {
        [SerializeField] float m_StartWidth = 1, m_EndWidth = 1, m_Time = 5;
        readonly List<(Vector3 pos, float at)> points = new List<(Vector3, float)>();
        public float startWidth { get { return m_StartWidth; } set { m_StartWidth = value; } }
        public float endWidth { get { return m_EndWidth; } set { m_EndWidth = value; } }
        public float time { get { return m_Time; } set { m_Time = value; } }
        public int positionCount { get { return points.Count; } }
        public void Clear() { points.Clear(); }

        internal override void Render()
        {
            points.RemoveAll(p => Time.time - p.at > m_Time);
            if (!enabled) return;
            var pos = transform.position;
            if (points.Count == 0 || points[points.Count - 1].pos != pos) points.Add((pos, Time.time));
        }
    }

    public class LightmapData
    {
        public Texture2D lightmapColor { get; set; }
        public Texture2D lightmapDir { get; set; }
    }

    public static class LightmapSettings
    {
        public static LightmapData[] lightmaps { get; set; } = new LightmapData[0];
    }

    public static class RenderSettings
    {
        public static Color fogColor { get; set; } = Color.gray;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        /// <summary>
        /// Only the isPlaying flag changes here; no particles are emitted, unlike Unity.
        /// </summary>
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }
}
