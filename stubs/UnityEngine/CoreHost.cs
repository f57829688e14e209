// Stand-in for the engine's player loop: UnityEngine.Host runs frames in simulated game time, keeps the scene
// objects, message dispatch, coroutines, deferred destroys, scenes, resources and asset bundles.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static partial class Host
    {
        // ---- public API (player and tests) ----
        public static float FrameTime = 1f / 30f;
        public static TextWriter Log = Console.Out;
        public static bool QuitRequested;
        static string prefsPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".boatgame", "prefs");
        public static string PrefsPath { get { return prefsPath; } set { prefsPath = value; PlayerPrefs.Forget(); } }

        public static void RegisterScene(string name, Action build) { scenes.Add(new KeyValuePair<string, Action>(name, build)); }
        public static void LoadScene(string name)
        {
            int i = SceneIndex(name);
            // An unregistered name throws here. Unity's SceneManager.LoadScene logs an error
            // instead.
            if (i < 0) throw new ArgumentException("No scene registered as '" + name + "'");
            // The scene is built at once here. Unity's SceneManager.LoadScene finishes the load in
            // the next frame.
            DoLoad(i, false);
        }
        public static void RegisterResource(string path, Func<Object> make) { resources[path] = make; resourceCache.Remove(path); }
        public static void RegisterBundle(string name, Func<AssetBundle> make) { bundles[name] = make; }
        public static AssetBundle MakeBundle(Object main, params Object[] named) { return new AssetBundle(main, named); }

        public static void Run(float seconds)
        {
            double end = realtime + seconds - 1e-6;
            while (realtime < end) Step();
        }

        public static void Step()
        {
            float dt = FrameTime * Time.timeScale;
            // Every frame lasts exactly FrameTime, and real time grows by that unscaled step.
            // Unity measures frame length and realtimeSinceStartup by the wall clock.
            frameCount++; realtime += FrameTime; gameTime += dt; deltaTime = dt;
            InputState.Tick(FrameTime);
            ForEach(null);
            // Fixed steps catch up here with no limit. Unity caps the catch-up of a long frame by
            // Time.maximumDeltaTime.
            while (fixedTime + Time.fixedDeltaTime <= gameTime + 1e-7)
            {
                fixedTime += Time.fixedDeltaTime;
                inFixed = true;
                try { ForEach("FixedUpdate"); Physics.Step(Time.fixedDeltaTime); } finally { inFixed = false; }
            }
            ForEach("Update");
            RunCoroutines(false);
            ForEach("LateUpdate");
            GuiFrame.Begin();
            // OnGUI runs once per frame here. Unity calls it several times per frame, once for
            // each GUI event such as layout and repaint.
            try { ForEach("OnGUI"); } finally { GuiFrame.End(); }
            RunCoroutines(true);
            RunDestroys();
            while (pendingLoads.Count > 0)
            {
                var l = pendingLoads[0]; pendingLoads.RemoveAt(0);
                DoLoad(l.Key, l.Value != null && l.Value.additive);
                if (l.Value != null) l.Value.done = true;
            }
        }

        public static void Reset()
        {
            foreach (GameObject g in objects) { g.destroyed = true; foreach (Component c in g.comps) c.destroyed = true; }
            objects.Clear(); behaviours.Clear(); coroutines.Clear(); destroys.Clear(); pendingLoads.Clear();
            pendingAwake.Clear(); scenes.Clear(); resources.Clear(); resourceCache.Clear(); bundles.Clear();
            frameCount = 0; realtime = gameTime = fixedTime = levelTime = 0; deltaTime = 0;
            Time.timeScale = 1f; Time.fixedDeltaTime = 0.02f; deferDepth = 0; assetDepth = 0;
            loadedLevel = -1; loadedLevelName = ""; QuitRequested = false; PlayerPrefs.Forget();
            ResetGuiAndInput();
        }

        // ---- state ----
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<MonoBehaviour> pendingAwake = new List<MonoBehaviour>();
        static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        static readonly List<KeyValuePair<int, AsyncOperation>> pendingLoads = new List<KeyValuePair<int, AsyncOperation>>();
        static readonly Dictionary<string, Func<Object>> resources = new Dictionary<string, Func<Object>>(StringComparer.OrdinalIgnoreCase);
        static readonly Dictionary<string, Object> resourceCache = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);
        static readonly Dictionary<string, Func<AssetBundle>> bundles = new Dictionary<string, Func<AssetBundle>>(StringComparer.OrdinalIgnoreCase);
        internal static int frameCount, loadedLevel = -1, deferDepth, assetDepth;
        internal static double realtime, gameTime, fixedTime, levelTime;
        internal static float deltaTime;
        internal static bool inFixed;
        internal static string loadedLevelName = "";
        internal static bool AssetMode { get { return assetDepth > 0; } }
        internal static int SceneCount { get { return scenes.Count; } }

        // ---- registry ----
        internal static void Register(GameObject g) { if (!g.asset) objects.Add(g); }
        internal static IEnumerable<GameObject> LiveGameObjects()
        {
            for (int i = 0; i < objects.Count; i++) if (objects[i].live) yield return objects[i];
        }
        internal static IEnumerable<Object> LiveObjects(Type type)
        {
            if (type == typeof(GameObject)) { foreach (GameObject g in LiveGameObjects()) yield return g; yield break; }
            if (!typeof(Component).IsAssignableFrom(type) && !type.IsAssignableFrom(typeof(Component))) yield break;
            foreach (GameObject g in LiveGameObjects())
                for (int i = 0; i < g.comps.Count; i++) if (!g.comps[i].destroyed && type.IsInstanceOfType(g.comps[i])) yield return g.comps[i];
        }
        internal static IEnumerable<Transform> Descendants(Transform t)
        {
            yield return t;
            foreach (Transform c in t.children.ToArray()) foreach (Transform d in Descendants(c)) yield return d;
        }
        internal static Component[] TypedArray(Type type, List<Component> list)
        {
            Array a = Array.CreateInstance(type, list.Count);
            for (int i = 0; i < list.Count; i++) a.SetValue(list[i], i);
            return (Component[])a;
        }
        static readonly Dictionary<string, Type> typeCache = new Dictionary<string, Type>();
        internal static Type FindType(string name)
        {
            Type t;
            if (typeCache.TryGetValue(name, out t)) return t;
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] ts; try { ts = a.GetTypes(); } catch (ReflectionTypeLoadException e) { ts = e.Types.Where(x => x != null).ToArray(); }
                foreach (Type x in ts) if ((x.Name == name || x.FullName == name) && typeof(Component).IsAssignableFrom(x)) { t = x; break; }
                if (t != null) break;
            }
            return typeCache[name] = t;
        }

        // ---- components and life cycle ----
        internal static Component AddComponent(GameObject g, Type type)
        {
            if (type == typeof(Transform) || type.IsAbstract) return type == typeof(Transform) ? g.transform : null;
            // Only the first type named by each RequireComponent is added here. Unity also adds
            // the second and third types the attribute can name.
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (r.m_Type0 != null && g.GetComponent(r.m_Type0) == null) AddComponent(g, r.m_Type0);
            Component c = (Component)Activator.CreateInstance(type, true);
            c.go = g; g.comps.Add(c);
            Attach(c);
            Flush();
            return c;
        }
        static void Attach(Component c)
        {
            MonoBehaviour b = c as MonoBehaviour;
            if (b == null || c.go.asset) return;
            behaviours.Add(b); pendingAwake.Add(b);
        }
        static void Flush()
        {
            while (deferDepth == 0 && pendingAwake.Count > 0)
            {
                MonoBehaviour[] list = pendingAwake.ToArray(); pendingAwake.Clear();
                foreach (MonoBehaviour b in list) Wake(b);
            }
        }
        static void Wake(MonoBehaviour b)
        {
            if (b.destroyed || pendingAwake.Contains(b)) return;
            if (!b.awoken) { if (!b.go.live) return; b.awoken = true; Message(b, "Awake", null); }
            Refresh(b);
        }
        static void Refresh(MonoBehaviour b)
        {
            bool want = b.on && b.awoken && !b.destroyed && !b.go.dying && b.go.live;
            if (want == b.notified) return;
            b.notified = want;
            Message(b, want ? "OnEnable" : "OnDisable", null);
        }
        internal static void EnabledChanged(Behaviour b) { if (b is MonoBehaviour && !b.destroyed) Wake((MonoBehaviour)b); }
        internal static void ChangeActive(GameObject g, Action change)
        {
            change();
            if (g.asset || g.destroyed) return;
            foreach (Transform t in Descendants(g.transform))
                foreach (Component c in t.gameObject.comps.ToArray())
                {
                    MonoBehaviour b = c as MonoBehaviour;
                    if (b == null) continue;
                    if (!b.go.live) StopCoroutines(b, x => true);
                    Wake(b);
                }
        }

        // ---- messages ----
        static readonly Dictionary<Type, Dictionary<string, MethodInfo>> methods = new Dictionary<Type, Dictionary<string, MethodInfo>>();
        internal static MethodInfo FindMethod(Type type, string name)
        {
            Dictionary<string, MethodInfo> d;
            if (!methods.TryGetValue(type, out d)) methods[type] = d = new Dictionary<string, MethodInfo>();
            MethodInfo m;
            if (d.TryGetValue(name, out m)) return m;
            for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo x in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (x.Name == name && !x.IsGenericMethodDefinition && (m == null || x.GetParameters().Length < m.GetParameters().Length)) m = x;
            return d[name] = m;
        }
        internal static object Call(object target, MethodInfo m, object arg, bool hasArg)
        {
            ParameterInfo[] ps = m.GetParameters();
            object[] args = new object[ps.Length];
            for (int i = 0; i < ps.Length; i++)
            {
                object v = i == 0 && hasArg ? arg : ps[i].HasDefaultValue ? ps[i].DefaultValue : null;
                Type pt = ps[i].ParameterType;
                if (v != null && !pt.IsInstanceOfType(v) && v is IConvertible && (pt.IsPrimitive || pt == typeof(string) || pt.IsEnum))
                    v = pt.IsEnum ? Enum.ToObject(pt, v) : Convert.ChangeType(v, pt, System.Globalization.CultureInfo.InvariantCulture);
                if (v == null && pt.IsValueType) v = Activator.CreateInstance(pt);
                args[i] = v;
            }
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { LogException(e.InnerException); return null; }
        }
        internal static void LogException(Exception e)
        {
            string at = (e.StackTrace ?? "").Split('\n').Select(l => l.Trim()).FirstOrDefault(l => l.Length > 0 && !l.Contains(" System."));
            Debug.LogError(e.GetType().Name + ": " + e.Message + (at != null ? " (" + at + ")" : ""));
        }
        /// <summary>Calls a message on one behaviour (an IEnumerator result runs as a coroutine); false if it has none.</summary>
        internal static bool Message(MonoBehaviour b, string name, object arg)
        {
            MethodInfo m = FindMethod(b.GetType(), name);
            if (m == null) return false;
            IEnumerator e = Call(b, m, arg, arg != null) as IEnumerator;
            if (e != null) StartCoroutine(b, e, null);
            return true;
        }
        internal static bool Send(GameObject g, string name, object arg)
        {
            if (!g.live) return false;
            bool any = false;
            foreach (Component c in g.comps.ToArray())
                if (c is MonoBehaviour && !c.destroyed) any |= Message((MonoBehaviour)c, name, arg);
            return any;
        }
        /// <summary>Sends a message to every enabled behaviour of live objects, e.g. OnApplicationQuit.</summary>
        internal static void Broadcast(string name, object arg)
        {
            foreach (MonoBehaviour b in behaviours.ToArray()) if (!b.destroyed && b.on && b.go.live) Message(b, name, arg);
        }
        static void ForEach(string name)
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (b.destroyed || !b.on || !b.awoken || !b.go.live) continue;
                if (!b.started) { b.started = true; Message(b, "Start", null); if (b.destroyed || !b.on || !b.go.live) continue; }
                if (name != null) Message(b, name, null);
            }
        }

        // ---- coroutines ----
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static bool inEndPass;
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string method)
        {
            Coroutine c = new Coroutine { owner = owner, routine = routine, method = method };
            // A null routine gives back a finished coroutine without any message. Unity's
            // StartCoroutine throws on a null routine.
            if (routine == null) { c.done = true; return c; }
            if (owner.destroyed || !owner.go.live)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                c.done = true; return c;
            }
            coroutines.Add(c);
            Advance(c);
            return c;
        }
        static void Advance(Coroutine c)
        {
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e) { LogException(e); more = false; }
            if (!more)
            {
                Finish(c);
                foreach (Coroutine p in coroutines.ToArray()) if (p.wait == c && !p.done && !p.owner.destroyed && p.owner.go.live) Advance(p);
                return;
            }
            object w = c.routine.Current;
            c.wait = w; c.frame = frameCount + 1;
            if (w is WaitForSeconds) c.until = gameTime + ((WaitForSeconds)w).seconds;
            else if (w is WaitForEndOfFrame && !inEndPass) c.frame = frameCount;
            else if (w is IEnumerator) c.wait = StartCoroutine(c.owner, (IEnumerator)w, null);
        }
        static void Finish(Coroutine c) { c.done = true; coroutines.Remove(c); }
        static bool Ready(Coroutine c)
        {
            if (frameCount < c.frame || (c.wait is WaitForEndOfFrame) != inEndPass) return false;
            object w = c.wait;
            if (w is WaitForSeconds) return gameTime >= c.until - 1e-6;
            if (w is Coroutine) return ((Coroutine)w).done;
            if (w is AsyncOperation) return ((AsyncOperation)w).isDone;
            if (w is WWW) return ((WWW)w).isDone;
            return true;
        }
        static void RunCoroutines(bool endPass)
        {
            inEndPass = endPass;
            try
            {
                foreach (Coroutine c in coroutines.ToArray())
                {
                    if (c.done) continue;
                    if (c.owner.destroyed || !c.owner.go.live) { Finish(c); continue; }
                    if (Ready(c)) Advance(c);
                }
            }
            finally { inEndPass = false; }
        }
        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> pred)
        {
            foreach (Coroutine c in coroutines.ToArray()) if (c.owner == (object)owner && pred(c)) Finish(c);
        }

        // ---- destroy ----
        static readonly List<KeyValuePair<Object, double>> destroys = new List<KeyValuePair<Object, double>>();
        internal static void QueueDestroy(Object o, float t) { destroys.Add(new KeyValuePair<Object, double>(o, gameTime + t)); }
        static void RunDestroys()
        {
            var due = destroys.Where(d => d.Value <= gameTime + 1e-6).ToList();
            destroys.RemoveAll(d => d.Value <= gameTime + 1e-6);
            foreach (var d in due) if (!d.Key.destroyed) DestroyNow(d.Key);
        }
        internal static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            GameObject g = o as GameObject;
            if (g != null)
            {
                // As Unity: OnDisable on the whole hierarchy while it is intact, then OnDestroy, then the objects go.
                if (g.dying) return;
                List<GameObject> tree = Descendants(g.transform).Select(t => t.gameObject).ToList();
                foreach (GameObject x in tree) x.dying = true;
                List<MonoBehaviour> bs = tree.SelectMany(x => x.comps.OfType<MonoBehaviour>()).ToList();
                foreach (MonoBehaviour b in bs) if (!b.destroyed) Refresh(b);
                foreach (MonoBehaviour b in bs) if (!b.destroyed && b.awoken) Message(b, "OnDestroy", null);
                foreach (GameObject x in tree)
                {
                    foreach (Component c in x.comps.ToArray()) { if (c is MonoBehaviour) Unhook((MonoBehaviour)c); c.destroyed = true; }
                    x.destroyed = true;
                    objects.Remove(x);
                }
                if (g.transform.par != null) g.transform.par.children.Remove(g.transform);
                return;
            }
            if (o is Transform) { Debug.LogError("Can't destroy Transform component of '" + o.name + "'."); return; }
            MonoBehaviour mb = o as MonoBehaviour;
            if (mb != null)
            {
                mb.on = false; Refresh(mb);
                if (mb.awoken) Message(mb, "OnDestroy", null);
                Unhook(mb);
            }
            o.destroyed = true;
            Component comp = o as Component;
            if (comp != null && comp.go != null) comp.go.comps.Remove(comp);
        }

        static void Unhook(MonoBehaviour b)
        {
            StopCoroutines(b, x => true);
            behaviours.Remove(b); pendingAwake.Remove(b);
        }

        // ---- Instantiate ----
        internal static Object Clone(Object original, Vector3? pos, Quaternion? rot)
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? (original is Component ? ((Component)original).gameObject : null);
            if (src == null) { Object o = original.ShallowClone(); o.name = original.name + "(Clone)"; return o; }
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var made = new List<Component>();
            deferDepth++;
            GameObject root;
            try
            {
                root = CloneTree(src, null, map, made);
                root.name = src.name + "(Clone)";
                if (pos.HasValue) { root.transform.position = pos.Value; root.transform.rotation = rot.Value; }
                else if (src.transform.parent != null) { root.transform.position = src.transform.position; root.transform.rotation = src.transform.rotation; }
                foreach (Component c in made) Remap(c, map);
            }
            finally { deferDepth--; }
            Flush();
            return map[original];
        }
        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map, List<Component> made)
        {
            GameObject g = new GameObject(src.name) { tag = src.tag, layer = src.layer };
            g.selfActive = src.selfActive;
            g.transform.CopyLocal(src.transform);
            if (parent != null) { g.transform.par = parent; parent.children.Add(g.transform); }
            map[src] = g; map[src.transform] = g.transform;
            foreach (Component c in src.comps)
            {
                if (c is Transform || c.destroyed) continue;
                Component n = (Component)c.ShallowClone();
                n.go = g;
                MonoBehaviour b = n as MonoBehaviour;
                if (b != null) b.awoken = b.started = b.notified = false;
                g.comps.Add(n); map[c] = n; made.Add(n);
                Attach(n);
            }
            foreach (Transform ch in src.transform.children.ToArray()) CloneTree(ch.gameObject, g.transform, map, made);
            return g;
        }
        static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();
        static FieldInfo[] Fields(Type type)
        {
            FieldInfo[] fs;
            if (fieldCache.TryGetValue(type, out fs)) return fs;
            var l = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.FieldType.IsValueType) l.Add(f);
            return fieldCache[type] = l.ToArray();
        }
        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            // Only three kinds of field are remapped here: Object references, one-dimensional
            // arrays and List<> fields. Other reference fields stay as ShallowClone left them.
            // Unity copies serializable plain classes by value into the clone.
            foreach (FieldInfo f in Fields(c.GetType()))
            {
                object v = f.GetValue(c);
                if (v == null || v is string) continue;
                Object o = v as Object;
                if (o != null) { Object n; if (map.TryGetValue(o, out n)) f.SetValue(c, n); continue; }
                Array arr = v as Array;
                if (arr != null)
                {
                    Array copy = (Array)arr.Clone();
                    if (arr.Rank == 1 && !arr.GetType().GetElementType().IsValueType)
                        for (int i = 0; i < copy.Length; i++) { Object e = copy.GetValue(i) as Object; Object n; if (e != null && map.TryGetValue(e, out n)) copy.SetValue(n, i); }
                    f.SetValue(c, copy);
                    continue;
                }
                Type vt = v.GetType();
                if (vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(List<>))
                {
                    IList copy = (IList)Activator.CreateInstance(vt, v);
                    for (int i = 0; i < copy.Count; i++) { Object e = copy[i] as Object; Object n; if (e != null && map.TryGetValue(e, out n)) copy[i] = n; }
                    f.SetValue(c, copy);
                }
            }
        }

        // ---- scenes ----
        internal static int SceneIndex(string name) { return scenes.FindIndex(s => s.Key == name); }
        internal static string SceneName(int i) { return i >= 0 && i < scenes.Count ? scenes[i].Key : null; }
        internal static AsyncOperation RequestLoad(int index, string name, bool additive)
        {
            if (index < 0 || index >= scenes.Count)
            {
                Debug.LogError("Level '" + (name ?? index.ToString()) + "' couldn't be loaded because it has not been added to the build settings.");
                return new AsyncOperation { done = true };
            }
            AsyncOperation op = new AsyncOperation { additive = additive };
            pendingLoads.Add(new KeyValuePair<int, AsyncOperation>(index, op));
            return op;
        }
        static void DoLoad(int index, bool additive)
        {
            if (!additive)
            {
                foreach (GameObject g in objects.ToArray())
                    if (!g.destroyed && g.transform.parent == null && !g.keep) DestroyNow(g);
                loadedLevel = index; loadedLevelName = scenes[index].Key; levelTime = gameTime;
            }
            Debug.Log("Loaded level: " + scenes[index].Key + (additive ? " (additive)" : ""));
            deferDepth++;
            try { scenes[index].Value(); }
            catch (Exception e) { LogException(e); }
            finally { deferDepth--; }
            Flush();
            if (!additive) Broadcast("OnLevelWasLoaded", index);
        }

        // ---- resources and bundles ----
        internal static Object LoadResource(string path)
        {
            Object o;
            if (resourceCache.TryGetValue(path, out o) && o) return o;
            Func<Object> make;
            if (!resources.TryGetValue(path, out make)) return null;
            o = MakeAsset(make);
            if (o != null) resourceCache[path] = o;
            return o;
        }
        internal static AssetBundle OpenBundle(string name)
        {
            Func<AssetBundle> make;
            return bundles.TryGetValue(name, out make) ? MakeAsset(make) : null;
        }
        static T MakeAsset<T>(Func<T> make) where T : class
        {
            assetDepth++;
            try { return make(); }
            finally { assetDepth--; }
        }
    }
}
