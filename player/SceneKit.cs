// Building blocks of the game scenes: objects with a parent, local position, tag and components, each component
// holding what Unity's inspector would (every serialized field set: art as blank placeholders, arrays and
// lists empty, strings empty), and prefabs made as assets through Resources.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

static class SceneKit
{
    /// <summary>An object under parent (or at the root) at the local position, with the tag and components.</summary>
    public static GameObject Go(string name, GameObject parent = null, Vector3 pos = default(Vector3), string tag = null, params Type[] comps)
    {
        GameObject g = new GameObject(name);
        if (parent != null) g.transform.parent = parent.transform;
        g.transform.localPosition = pos;
        if (tag != null) g.tag = tag;
        foreach (Type t in comps) Fill(g.AddComponent(t));
        return g;
    }

    /// <summary>Adds a component with the inspector's values, then the given ones.</summary>
    public static T Add<T>(this GameObject g, Action<T> set = null) where T : Component
    {
        T c = g.AddComponent<T>();
        Fill(c);
        if (set != null) set(c);
        return c;
    }

    /// <summary>A trigger sphere of that radius (or a trigger box of that size) on the object.</summary>
    public static GameObject Trigger(this GameObject g, float radius)
    {
        g.Add<SphereCollider>(c => { c.radius = radius; c.isTrigger = true; });
        return g;
    }
    public static GameObject Trigger(this GameObject g, Vector3 size)
    {
        g.Add<BoxCollider>(c => { c.size = size; c.isTrigger = true; });
        return g;
    }

    /// <summary>Children named name0..name(n-1) (or the names given), in a row along x.</summary>
    public static Transform[] Points(GameObject parent, int n, string name, float spacing = 10f, params Type[] comps)
    {
        Transform[] ts = new Transform[n];
        for (int i = 0; i < n; i++) ts[i] = Go(name + i, parent, new Vector3(i * spacing, 0, 0), null, comps).transform;
        return ts;
    }

    public static Texture2D Tex(string name) { return new Texture2D(64, 64) { name = name }; }
    public static Texture2D[] Texs(string name, int n)
    {
        Texture2D[] a = new Texture2D[n];
        for (int i = 0; i < n; i++) a[i] = Tex(name + i);
        return a;
    }
    public static AudioClip Clip(string name) { return new AudioClip { name = name, length = 1f }; }

    /// <summary>A prefab: made once as an asset (not in the scene) under the Resources path, and returned.</summary>
    public static GameObject Prefab(string path, Func<GameObject> make)
    {
        if (Resources.Load(path) == null) Host.RegisterResource(path, () => make());
        return (GameObject)Resources.Load(path);
    }

    /// <summary>
    /// Sets every serialized field that is still null as the inspector would show it: textures, clips,
    /// materials, skins, styles and fonts as blank placeholders named after the field, arrays and lists
    /// empty, strings empty; an audio source gets a clip named after its object. Scene references
    /// (objects, transforms, components) are left to the builder.
    /// </summary>
    public static void Fill(Component c)
    {
        AudioSource a = c as AudioSource;
        if (a != null && a.clip == null) a.clip = Clip(c.gameObject.name);
        if (!(c is MonoBehaviour)) return;
        for (Type t = c.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if ((f.Attributes & FieldAttributes.NotSerialized) != 0 || (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) || f.GetValue(c) != null) continue;
                object v = Blank(f.FieldType, f.Name);
                if (v != null) f.SetValue(c, v);
            }
    }

    static object Blank(Type t, string name)
    {
        if (t == typeof(string)) return "";
        if (t == typeof(Texture2D) || t == typeof(Texture)) return Tex(name);
        if (t == typeof(RenderTexture)) return new RenderTexture(256, 256, 16) { name = name };
        if (t == typeof(AudioClip)) return Clip(name);
        if (t == typeof(Material)) return new Material(Shader.Find("Diffuse")) { name = name };
        if (t == typeof(GUISkin)) return new GUISkin { name = name };
        if (t == typeof(GUIStyle)) return new GUIStyle { name = name };
        if (t == typeof(Font)) return new Font(name);
        if (t.IsArray) return Array.CreateInstance(t.GetElementType(), 0);
        if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(t);
        return null;
    }
}
