// Stand-in for Unity's rendering side, with no rendering: Camera (a plain perspective projection on
// Screen.width/height), Light, renderers, Material, Shader, textures, TextMesh, GUIText/GUITexture/GUILayer,
// Terrain, lightmaps, RenderSettings, QualitySettings, SystemInfo and their enums; blank placeholders where
// the real thing draws.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum RenderingPath { UsePlayerSettings = -1, Forward = 1, DeferredLighting = 2 }
    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, OSXWebPlayer = 3, WindowsWebPlayer = 5,
        WindowsEditor = 7, LinuxPlayer = 13
    }
    public enum LightShadows { None, Hard }
    public enum LightmapsMode { Single, Dual }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f, farClipPlane = 1000f, depth, orthographicSize = 5f;
        public Rect rect = new Rect(0, 0, 1, 1);
        public bool hdr, orthographic;
        public RenderingPath renderingPath = RenderingPath.UsePlayerSettings;
        float aspectSet = -1f;

        static IEnumerable<Camera> Live()
        {
            foreach (Camera c in (Camera[])FindObjectsOfType(typeof(Camera)))
                if (c != null && c.enabled && c.gameObject.activeInHierarchy) yield return c;
        }
        /// <summary>The first enabled camera tagged "MainCamera" on an active object.</summary>
        public static Camera main
        {
            get { foreach (Camera c in Live()) if (c.CompareTag("MainCamera")) return c; return null; }
        }
        public static Camera[] allCameras { get { return new List<Camera>(Live()).ToArray(); } }

        public Rect pixelRect
        {
            get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); }
        }
        public float pixelWidth { get { return pixelRect.width; } }
        public float pixelHeight { get { return pixelRect.height; } }
        public float aspect
        {
            get { return aspectSet > 0 ? aspectSet : (pixelHeight > 0 ? pixelWidth / pixelHeight : 1f); }
            set { aspectSet = value; }
        }

        // Half extents of the view at distance 1 (perspective) or the half size (orthographic).
        float HalfH { get { return orthographic ? orthographicSize : Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); } }

        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            float hh = HalfH, scale = orthographic ? 1f : (Mathf.Abs(l.z) < 1e-6f ? 1e-6f : l.z);
            return new Vector3(0.5f + l.x / (scale * hh * aspect) * 0.5f, 0.5f + l.y / (scale * hh) * 0.5f, l.z);
        }
        public Vector3 ScreenToViewportPoint(Vector3 s)
        {
            Rect r = pixelRect;
            return new Vector3(r.width > 0 ? (s.x - r.x) / r.width : 0f, r.height > 0 ? (s.y - r.y) / r.height : 0f, s.z);
        }
    }

    public class Light : Behaviour
    {
        public Color color = Color.white;
        public float intensity = 1f;
        public LightShadows shadows;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        Material[] mats = new Material[0];

        int instancedFor;

        /// <summary>As Unity: the first read gives this renderer its own copies of its materials (a blank one when
        /// it has none); sharedMaterial(s) are the materials as set, shared with clones.</summary>
        public Material material
        {
            get { return materials[0]; }
            set { if (mats.Length == 0) mats = new Material[1]; mats[0] = value; }
        }
        public Material[] materials
        {
            get
            {
                if (instancedFor != GetInstanceID())
                {
                    if (mats.Length == 0) mats = new Material[1];
                    for (int i = 0; i < mats.Length; i++)
                        mats[i] = mats[i] != null ? new Material(mats[i]) { name = mats[i].name + " (Instance)" } : new Material(Shader.Find("Diffuse"));
                    instancedFor = GetInstanceID();
                }
                return (Material[])mats.Clone();
            }
        }


        /// <summary>Seen by some enabled camera: in front of it, inside its viewport and far clip.</summary>
        public bool isVisible
        {
            // Only the transform's position is tested, not the renderer's bounds, so an object
            // partly in view with its pivot outside counts as not visible, unlike in Unity.
            get
            {
                if (!enabled || !gameObject.activeInHierarchy) return false;
                foreach (Camera c in Camera.allCameras)
                {
                    Vector3 v = c.WorldToViewportPoint(transform.position);
                    if (v.z > 0 && v.z <= c.farClipPlane && v.x >= 0 && v.x <= 1 && v.y >= 0 && v.y <= 1) return true;
                }
                return false;
            }
        }
    }

    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }
    public class ParticleRenderer : Renderer { public float maxParticleSize = 0.25f; }

    public class LineRenderer : Renderer
    {
        internal Vector3[] positions = new Vector3[0];
        public void SetVertexCount(int count) { Array.Resize(ref positions, Math.Max(0, count)); }
        public void SetPosition(int index, Vector3 position) { positions[index] = position; }
    }

    public class Shader : Object
    {
        static readonly Dictionary<string, Shader> found = new Dictionary<string, Shader>();
        public static Shader Find(string name)
        {
            Shader s;
            // Any name gives a shader, made and cached on the first ask, whereas Unity returns
            // null for a shader it cannot find.
            if (!found.TryGetValue(name, out s)) found[name] = s = new Shader { name = name };
            return s;
        }
    }

    /// <summary>A bag of named colours, floats and textures.</summary>
    public class Material : Object
    {
        public Shader shader;
        Dictionary<string, Color> colors = new Dictionary<string, Color>();
        Dictionary<string, float> floats = new Dictionary<string, float>();
        Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

        public Material(Shader shader) { this.shader = shader; name = shader != null ? shader.name : ""; }
        public Material(Material source)
        {
            name = source.name; shader = source.shader;
            colors = new Dictionary<string, Color>(source.colors); floats = new Dictionary<string, float>(source.floats);
            textures = new Dictionary<string, Texture>(source.textures);
        }

        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Texture mainTexture { get { return GetTexture("_MainTex"); } }

        public void SetColor(string p, Color c) { colors[p] = c; }
        public Color GetColor(string p) { Color c; return colors.TryGetValue(p, out c) ? c : Color.white; }
        public void SetFloat(string p, float v) { floats[p] = v; }
        public void SetTexture(string p, Texture t) { textures[p] = t; }
        public Texture GetTexture(string p) { Texture t; return textures.TryGetValue(p, out t) ? t : null; }
    }

    public class Texture : Object { }

    /// <summary>A blank texture: the pixels set are not kept (nothing reads them back).</summary>
    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { }
        public void SetPixel(int x, int y, Color c) { }
        public void Apply() { }
    }

    public class RenderTexture : Texture
    {
        public int depth;
        public RenderTexture(int width, int height, int depth) { this.depth = depth; }
    }

    public class TextMesh : Component
    {
        public string text = "";
    }

    /// <summary>Screen-space 2D elements; their place is the viewport position of their transform.</summary>
    public class GUIElement : Behaviour
    {
        public virtual Rect GetScreenRect(Camera camera = null) { return new Rect(0, 0, 0, 0); }
        public bool HitTest(Vector3 screenPosition, Camera camera = null)
        {
            return GetScreenRect(camera).Contains(new Vector2(screenPosition.x, screenPosition.y));
        }
    }

    public class GUITexture : GUIElement
    {
        public Texture texture;
        public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
        public Rect pixelInset;
        public override Rect GetScreenRect(Camera camera = null)
        {
            float sw = Screen.width, sh = Screen.height;
            Vector3 p = transform.position, s = transform.localScale;
            return new Rect(p.x * sw - s.x * sw * 0.5f + pixelInset.x, p.y * sh - s.y * sh * 0.5f + pixelInset.y,
                s.x * sw + pixelInset.width, s.y * sh + pixelInset.height);
        }
    }

    public class GUIText : GUIElement
    {
        public string text = "";
        public Vector2 pixelOffset;
        /// <summary>About 8 by 16 pixels a character, from the lower left at the position.</summary>
        public override Rect GetScreenRect(Camera camera = null)
        {
            Vector3 p = transform.position;
            return new Rect(p.x * Screen.width + pixelOffset.x, p.y * Screen.height + pixelOffset.y, (text ?? "").Length * 8, 16);
        }
    }

    public class GUILayer : Behaviour
    {
        /// <summary>The front-most enabled GUIText/GUITexture under the point, or null.</summary>
        public GUIElement HitTest(Vector3 screenPosition)
        {
            GUIElement best = null;
            foreach (GUIElement e in (GUIElement[])FindObjectsOfType(typeof(GUIElement)))
                if (e != null && e.enabled && e.gameObject.activeInHierarchy && e.HitTest(screenPosition)
                    && (best == null || e.transform.position.z > best.transform.position.z))
                    best = e;
            return best;
        }
    }

    /// <summary>A flat terrain.</summary>
    public class Terrain : Behaviour
    {
        public TerrainData terrainData;
        public bool castShadows = true;
        public float basemapDistance = 1000f, heightmapPixelError = 5f, treeDistance = 5000f, treeBillboardDistance = 50f,
            detailObjectDistance = 80f, detailObjectDensity = 1f, treeCrossFadeLength = 5f;
        public int treeMaximumFullLODCount = 50, heightmapMaximumLOD;
        internal Terrain left, top, right, bottom;

        public void SetNeighbors(Terrain left, Terrain top, Terrain right, Terrain bottom)
        {
            this.left = left; this.top = top; this.right = right; this.bottom = bottom;
        }
    }

    public class TerrainData : Object
    {
        public Vector3 size = new Vector3(2000, 600, 2000);
    }

    public class LightmapData
    {
        public Texture2D lightmapFar, lightmapNear;
    }

    public static class LightmapSettings
    {
        public static LightmapData[] lightmaps = new LightmapData[0];
        public static LightmapsMode lightmapsMode = LightmapsMode.Single;
    }

    public static class RenderSettings
    {
        public static Color fogColor = Color.gray, ambientLight = new Color(0.2f, 0.2f, 0.2f, 1f);
        public static float fogDensity = 0.01f;
        public static Material skybox = new Material(Shader.Find("RenderFX/Skybox"));
    }

    public static class QualitySettings
    {
        /// <summary>
        /// Does nothing, whereas Unity switches to that quality level.
        /// </summary>
        public static void SetQualityLevel(int index, bool applyExpensiveChanges = true) { }
    }

    /// <summary>A modest graphics card with shader model 3.</summary>
    public static class SystemInfo
    {
        /// <summary>
        /// Every value except processorCount is fixed, whereas Unity reports the actual device.
        /// </summary>
        public static string graphicsDeviceName { get { return "Stand-in Graphics Device"; } }
        public static int graphicsMemorySize { get { return 512; } }
        public static int graphicsPixelFillrate { get { return 4000; } }
        public static int graphicsShaderLevel { get { return 30; } }
        public static int processorCount { get { return Environment.ProcessorCount; } }
    }

    /// <summary>Editor gizmos: nothing is drawn.</summary>
    public static class Gizmos
    {
        public static Color color = Color.white;
        public static void DrawLine(Vector3 from, Vector3 to) { }
    }
}

// Stand-ins for the image effects of Unity's standard assets (global namespace, as there): the game only switches
// them on and off.
public class DepthOfField : UnityEngine.MonoBehaviour { }
public class BlurEffect : UnityEngine.MonoBehaviour { }
public class AntialiasingAsPostEffect : UnityEngine.MonoBehaviour { }
