// Stand-in for Unity's small services: yield instructions, WWW (file URLs and registered bundles), AssetBundle,
// AsyncOperation, Time, Application, Debug, PlayerPrefs (a file), Resources, Random, LayerMask and attributes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public class YieldInstruction { }
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner; internal IEnumerator routine; internal string method;
        internal bool done; internal object wait; internal int frame; internal double until;
    }
    public sealed class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public class AsyncOperation : YieldInstruction
    {
        internal bool done, additive;
        public bool isDone { get { return done; } }
        /// <summary>
        /// Progress jumps straight from 0 to 1 here, while Unity reports fractional values as the
        /// load proceeds.
        /// </summary>
        public float progress { get { return done ? 1f : 0f; } }
    }

    public class WWW : IDisposable
    {
        byte[] data; string bundleName; AssetBundle bundle;
        public string url { get; private set; }
        public string error { get; private set; }
        public WWW(string url)
        {
            this.url = url;
            string path = url.StartsWith("file://") ? Uri.UnescapeDataString(url.Substring(7)) : url.Contains("://") ? null : url;
            if (url.EndsWith(".assetbundle", StringComparison.OrdinalIgnoreCase))
            {
                string name = Path.GetFileNameWithoutExtension(url);
                if (Host.HasBundle(name)) { bundleName = name; return; }
            }
            if (path == null) { error = "Could not resolve host: " + url; return; }
            try { data = File.ReadAllBytes(Path.GetFullPath(path)); }
            catch (Exception) { error = "Couldn't open file " + path; }
        }
        /// <summary>
        /// The version argument is ignored and nothing is cached; every call just builds a new WWW
        /// that reads the file at once.
        /// </summary>
        public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }
        /// <summary>
        /// Always true here, because the constructor finishes all reading before it returns;
        /// Unity's WWW loads in the background and reports false until done.
        /// </summary>
        public bool isDone { get { return true; } }
        public string text
        {
            get
            {
                if (data == null) return "";
                string s = Encoding.UTF8.GetString(data);
                return s.Length > 0 && s[0] == '\uFEFF' ? s.Substring(1) : s;
            }
        }
        public AssetBundle assetBundle
        {
            get
            {
                if (bundle == null && bundleName != null) bundle = Host.OpenBundle(bundleName);
                return bundle;
            }
        }
        public void Dispose() { }
    }

    public sealed class AssetBundle : Object
    {
        readonly Object main; readonly List<Object> objs;
        internal AssetBundle(Object main, Object[] named)
        {
            this.main = main;
            objs = new List<Object>(); if (main != null) objs.Add(main);
            foreach (Object o in named) if (o != null && !objs.Contains(o)) objs.Add(o);
        }
        public Object mainAsset { get { return main; } }
        public bool Contains(string name) { return Load(name) != null; }
        public Object Load(string name) { return Load(name, typeof(Object)); }
        public Object Load(string name, Type type)
        {
            foreach (Object o in objs) if (o && type.IsInstanceOfType(o) && string.Equals(o.name, name, StringComparison.OrdinalIgnoreCase)) return o;
            return null;
        }
        public void Unload(bool unloadAllLoadedObjects)
        {
            if (unloadAllLoadedObjects) foreach (Object o in objs) Host.DestroyNow(o);
            destroyed = true;
        }
    }

    public static class Time
    {
        public static float time { get { return (float)(Host.inFixed ? Host.fixedTime : Host.gameTime); } }
        public static float deltaTime { get { return Host.inFixed ? fixedDeltaTime : Host.deltaTime; } }
        /// <summary>
        /// Returns the raw deltaTime with no smoothing, whereas Unity averages it over recent
        /// frames.
        /// </summary>
        public static float smoothDeltaTime { get { return deltaTime; } }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get { return Host.frameCount; } }
        public static float realtimeSinceStartup { get { return (float)Host.realtime; } }
        public static float timeSinceLevelLoad { get { return (float)(Host.gameTime - Host.levelTime); } }
    }

    public static partial class Host
    {
        static string dataPath;
        /// <summary>Application.dataPath: by default "Data" beside the bundles folder found upwards from the working
        /// directory, the program, or (for builds kept outside the checkout) this source file.</summary>
        public static string DataPath
        {
            get
            {
                if (dataPath != null) return dataPath;
                foreach (string start in new[] { Environment.CurrentDirectory, AppContext.BaseDirectory, SourceDir() })
                    for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
                        if (Directory.Exists(Path.Combine(d.FullName, "bundles"))) return dataPath = Path.Combine(d.FullName, "Data");
                return dataPath = Path.Combine(Environment.CurrentDirectory, "Data");
            }
        }
        static string SourceDir([System.Runtime.CompilerServices.CallerFilePath] string path = "") { return Path.GetDirectoryName(path); }
        internal static bool HasBundle(string name) { return bundles.ContainsKey(name); }
    }

    public static class Application
    {
        public static void LoadLevel(int index) { Host.RequestLoad(index, null, false); }
        public static void LoadLevel(string name) { Host.RequestLoad(Host.SceneIndex(name), name, false); }
        public static AsyncOperation LoadLevelAsync(string name) { return Host.RequestLoad(Host.SceneIndex(name), name, false); }
        public static AsyncOperation LoadLevelAdditiveAsync(string name) { return Host.RequestLoad(Host.SceneIndex(name), name, true); }
        public static int loadedLevel { get { return Host.loadedLevel; } }
        public static string loadedLevelName { get { return Host.loadedLevelName; } }
        /// <summary>
        /// Fixed at LinuxPlayer whatever the real platform, while Unity reports the platform
        /// actually running.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        public static string dataPath { get { return Host.DataPath; } }
        public static void Quit() { if (!Host.QuitRequested) { Host.QuitRequested = true; Host.Broadcast("OnApplicationQuit", null); } }
    }

    public static class Debug
    {
        public static void Log(object message) { Host.Log.WriteLine(message == null ? "Null" : message.ToString()); }
        public static void LogError(object message) { Log("Error: " + message); }
    }

    /// <summary>Kept in the file Host.PrefsPath: one "type&lt;TAB&gt;key&lt;TAB&gt;value" line per key (i, f or s); written on every change.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> store;
        internal static void Forget() { store = null; }
        static Dictionary<string, object> Store
        {
            get
            {
                if (store != null) return store;
                store = new Dictionary<string, object>();
                if (!File.Exists(Host.PrefsPath)) return store;
                foreach (string line in File.ReadAllLines(Host.PrefsPath))
                {
                    string[] p = line.Split('\t');
                    if (p.Length != 3) continue;
                    string k = Unescape(p[1]), v = Unescape(p[2]);
                    if (p[0] == "i") store[k] = int.Parse(v, CultureInfo.InvariantCulture);
                    else if (p[0] == "f") store[k] = float.Parse(v, CultureInfo.InvariantCulture);
                    else store[k] = v;
                }
                return store;
            }
        }
        static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
        static string Unescape(string s)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] != '\\' || i + 1 >= s.Length) { sb.Append(s[i]); continue; }
                char c = s[++i]; sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
            }
            return sb.ToString();
        }
        public static void Save()
        {
            string dir = Path.GetDirectoryName(Path.GetFullPath(Host.PrefsPath));
            Directory.CreateDirectory(dir);
            var sb = new StringBuilder();
            foreach (var kv in Store)
            {
                string t = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
                string v = kv.Value is float ? ((float)kv.Value).ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
                sb.Append(t).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(v)).Append('\n');
            }
            File.WriteAllText(Host.PrefsPath, sb.ToString());
        }
        /// <summary>
        /// Every Set rewrites the whole prefs file at once; Unity keeps changes in memory until
        /// Save is called or the application quits.
        /// </summary>
        static void Set(string key, object value) { Store[key] = value; Save(); }
        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value ?? ""); }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { object v; return Store.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float defaultValue) { object v; return Store.TryGetValue(key, out v) && v is float ? (float)v : defaultValue; }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { object v; return Store.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
        public static bool HasKey(string key) { return Store.ContainsKey(key); }
        public static void DeleteAll() { Store.Clear(); Save(); }
    }

    public static class Resources
    {
        public static Object Load(string path) { return Host.LoadResource(path); }
        public static Object Load(string path, Type type)
        {
            Object o = Host.LoadResource(path);
            if (o == null || type.IsInstanceOfType(o)) return o;
            return o is GameObject && typeof(Component).IsAssignableFrom(type) ? ((GameObject)o).GetComponent(type) : null;
        }
        /// <summary>
        /// Unloads nothing and returns an operation that is already done, unlike Unity, which frees
        /// unreferenced assets in the background.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { done = true }; }
    }

    public static class Random
    {
        static System.Random rng = new System.Random();
        static int seedValue;
        public static int seed { get { return seedValue; } set { seedValue = value; rng = new System.Random(value); } }
        public static float value { get { return (float)(rng.Next(0, (1 << 24) + 1) / (double)(1 << 24)); } }
        /// <summary>min inclusive, max exclusive; with min &gt; max the result lies in (max, min].</summary>
        public static int Range(int min, int max) { return min < max ? min + rng.Next(max - min) : min > max ? min - rng.Next(min - max) : min; }
        public static float Range(float min, float max) { return min + (max - min) * value; }
        public static Vector2 insideUnitCircle
        {
            get { float a = Range(0f, 2f * Mathf.PI), r = Mathf.Sqrt(value); return new Vector2(Mathf.Cos(a) * r, Mathf.Sin(a) * r); }
        }
        public static Vector3 onUnitSphere
        {
            get { float z = Range(-1f, 1f), a = Range(0f, 2f * Mathf.PI), r = Mathf.Sqrt(1f - z * z); return new Vector3(Mathf.Cos(a) * r, Mathf.Sin(a) * r, z); }
        }
    }

    public struct LayerMask
    {
        static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "", "", "", "MyBoat", "Kavos", "Photo", "NPC", "PirateActor" };
        /// <summary>
        /// Names come from this fixed array rather than from the project's layer settings as in
        /// Unity; an empty or unknown name gives -1, as in Unity.
        /// </summary>
        public static int NameToLayer(string name) { return string.IsNullOrEmpty(name) ? -1 : Array.IndexOf(names, name); }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;
        public RequireComponent(Type t) { m_Type0 = t; }
    }
    public sealed class SerializeField : Attribute { }
}
