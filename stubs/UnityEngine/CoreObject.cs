// Stand-in for Unity's object model: Object, GameObject, Component, Behaviour, MonoBehaviour. Messages are found by
// reflection; life cycle (Awake/OnEnable/Start/OnDisable/OnDestroy), deferred Destroy and Instantiate's deep clone.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }
    public enum Space { World = 0, Self = 1 }

    public class Object
    {
        static int nextId;
        internal int id = ++nextId;
        internal bool destroyed;
        string objName = "";
        public virtual string name { get { return objName; } set { objName = value; } }
        public int GetInstanceID() { return id; }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }
        // As Unity: an object equals itself even when destroyed (so List.Remove/Contains find it); null equals a destroyed object.
        public override bool Equals(object o) { Object b = o as Object; return (o == null || (object)b != null) && this == b; }
        public override int GetHashCode() { return id; }
        static bool IsNull(Object o) { return (object)o == null || o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            if ((object)a != null && (object)b != null) return ReferenceEquals(a, b);
            return IsNull(a) && IsNull(b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t) { if (!IsNull(obj)) Host.QueueDestroy(obj, t); }
        public static void DontDestroyOnLoad(Object obj)
        {
            GameObject go = obj as GameObject ?? (obj is Component ? ((Component)obj).gameObject : null);
            if (go != null) go.transform.root.gameObject.keep = true;
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Host.Clone(original, position, rotation); }
        public static T Instantiate<T>(T original) where T : Object { return (T)Host.Clone(original, null, null); }

        public static Object FindObjectOfType(Type type) { foreach (Object o in Host.LiveObjects(type)) return o; return null; }
        public static Object[] FindObjectsOfType(Type type)
        {
            var list = new List<Object>(Host.LiveObjects(type));
            Array a = Array.CreateInstance(type, list.Count);
            for (int i = 0; i < list.Count; i++) a.SetValue(list[i], i);
            return (Object[])a;
        }

        internal Object ShallowClone() { Object o = (Object)MemberwiseClone(); o.id = ++nextId; return o; }
    }

    public sealed partial class GameObject : Object
    {
        internal readonly List<Component> comps = new List<Component>();
        internal bool asset, keep, selfActive = true, dying;
        Transform tr;
        /// <summary>
        /// A plain field here, so any string is accepted; setting a tag that is not defined throws
        /// in Unity.
        /// </summary>
        public string tag = "Untagged";
        /// <summary>
        /// Any int is stored, while Unity rejects layers outside 0 to 31 with an error.
        /// </summary>
        public int layer;

        public GameObject(string name) : this(name, new Type[0]) { }
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            asset = Host.AssetMode;
            tr = new Transform(); tr.go = this; comps.Add(tr);
            Host.Register(this);
            foreach (Type t in components) AddComponent(t);
        }

        public Transform transform { get { return tr; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return selfActive; } }
        public bool activeInHierarchy { get { return selfActive && (tr.parent == null || tr.parent.gameObject.activeInHierarchy); } }
        public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
        internal bool live { get { return !destroyed && !asset && activeInHierarchy; } }
        public void SetActive(bool value)
        {
            if (selfActive == value) return;
            Host.ChangeActive(this, () => selfActive = value);
        }
        public void SetActiveRecursively(bool state) { Host.ChangeActive(this, () => SetFlagDeep(tr, state)); }
        static void SetFlagDeep(Transform t, bool state) { t.gameObject.selfActive = state; foreach (Transform c in t.children.ToArray()) SetFlagDeep(c, state); }

        public Component AddComponent(Type type) { return Host.AddComponent(this, type); }
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(string className) { Type t = Host.FindType(className); return t == null ? null : AddComponent(t); }

        public Component GetComponent(Type type) { foreach (Component c in comps) if (!c.destroyed && type.IsInstanceOfType(c)) return c; return null; }
        public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
        public Component GetComponent(string type) { Type t = Host.FindType(type); return t == null ? null : GetComponent(t); }
        public Component[] GetComponents(Type type) { return Host.TypedArray(type, Gather(type, false, false)); }
        public T[] GetComponents<T>() where T : Component { return (T[])GetComponents(typeof(T)); }
        public Component GetComponentInChildren(Type type) { var l = Gather(type, true, false); return l.Count > 0 ? l[0] : null; }
        public T GetComponentInChildren<T>() where T : Component { return (T)GetComponentInChildren(typeof(T)); }
        public Component[] GetComponentsInChildren(Type type) { return GetComponentsInChildren(type, false); }
        public Component[] GetComponentsInChildren(Type type, bool includeInactive) { return Host.TypedArray(type, Gather(type, true, includeInactive)); }
        public T[] GetComponentsInChildren<T>() where T : Component { return (T[])GetComponentsInChildren(typeof(T), false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component { return (T[])GetComponentsInChildren(typeof(T), includeInactive); }
        internal List<Component> Gather(Type type, bool deep, bool inactive)
        {
            var list = new List<Component>();
            Collect(this, type, deep, inactive, list);
            return list;
        }
        static void Collect(GameObject g, Type type, bool deep, bool inactive, List<Component> list)
        {
            if (deep && !inactive && !g.activeInHierarchy) return;
            foreach (Component c in g.comps) if (!c.destroyed && type.IsInstanceOfType(c)) list.Add(c);
            if (deep) foreach (Transform ch in g.tr.children) Collect(ch.gameObject, type, deep, inactive, list);
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            if (!Host.Send(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
        public void BroadcastMessage(string methodName, object value, SendMessageOptions options)
        {
            bool any = false;
            foreach (Transform t in Host.Descendants(tr)) if (t.gameObject.activeInHierarchy) any |= Host.Send(t.gameObject, methodName, value);
            if (!any && options == SendMessageOptions.RequireReceiver) Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
        }

        public static GameObject Find(string name)
        {
            if (name.IndexOf('/') < 0) { foreach (GameObject g in Host.LiveGameObjects()) if (g.name == name) return g; return null; }
            bool rooted = name.StartsWith("/"); string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
            foreach (GameObject g in Host.LiveGameObjects())
            {
                if (g.name != parts[0] || (rooted && g.tr.parent != null)) continue;
                Transform t = parts.Length > 1 ? g.tr.Find(parts[1]) : g.tr;
                if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
            }
            return null;
        }
        /// <summary>
        /// A tag that is not defined just gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindWithTag(string tag) { foreach (GameObject g in Host.LiveGameObjects()) if (g.tag == tag) return g; return null; }
        /// <summary>
        /// An undefined tag gives an empty array here, whereas Unity throws for it.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            var l = new List<GameObject>(); foreach (GameObject g in Host.LiveGameObjects()) if (g.tag == tag) l.Add(g); return l.ToArray();
        }

        // The legacy shortcuts are declared in CoreShortcuts.cs once the component types exist.
    }

    public partial class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }
        public override string name { get { return go != null ? go.name : base.name; } set { if (go != null) go.name = value; else base.name = value; } }
        public string tag { get { return go.tag; } }
        public bool CompareTag(string t) { return go.tag == t; }
        public Component GetComponent(Type type) { return go.GetComponent(type); }
        public T GetComponent<T>() where T : Component { return go.GetComponent<T>(); }
        public Component GetComponent(string type) { return go.GetComponent(type); }
        public T[] GetComponentsInChildren<T>() where T : Component { return go.GetComponentsInChildren<T>(); }
        public void SendMessage(string m, object v) { go.SendMessage(m, v); }
        public void SendMessage(string m, object v, SendMessageOptions o) { go.SendMessage(m, v, o); }
    }

    public class Behaviour : Component
    {
        internal bool on = true;
        public bool enabled
        {
            get { return on; }
            set { if (on != value) { on = value; Host.EnabledChanged(this); } }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, notified;
        public static void print(object message) { Debug.Log(message); }

        public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartCoroutine(this, routine, null); }
        public Coroutine StartCoroutine_Auto(IEnumerator routine) { return StartCoroutine(routine); }
        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo m = Host.FindMethod(GetType(), methodName);
            if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
            IEnumerator e = Host.Call(this, m, value, true) as IEnumerator;
            return e == null ? null : Host.StartCoroutine(this, e, methodName);
        }
        public void StopCoroutine(string methodName) { Host.StopCoroutines(this, c => c.method == methodName); }
        public void StopAllCoroutines() { Host.StopCoroutines(this, c => true); }

    }
}
