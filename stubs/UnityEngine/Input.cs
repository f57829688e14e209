// Stand-in for Unity's input and screen: Input answers what the player holds through Host (keys, named buttons, axes,
// mouse buttons) for a given game time; Event carries key and mouse presses into OnGUI; Screen is a fixed 1600x1200.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>Held keys, buttons and axes, each with the game time left. The core loop calls Tick(dt) at the start of every frame.</summary>
    internal static class InputState
    {
        const float Eps = 1e-4f;
        internal class Holds<T>
        {
            internal readonly Dictionary<T, float> left, value;
            internal HashSet<T> down, up, pending;
            internal Holds(IEqualityComparer<T> cmp)
            {
                left = new Dictionary<T, float>(cmp); value = new Dictionary<T, float>(cmp);
                down = new HashSet<T>(cmp); up = new HashSet<T>(cmp); pending = new HashSet<T>(cmp);
            }
            internal void Hold(T k, float seconds, float v = 1f) { left[k] = Math.Max(seconds, Eps * 2); value[k] = v; pending.Add(k); }
            internal void Tick(float dt)
            {
                up.Clear(); down.Clear();
                foreach (var k in pending) down.Add(k);
                pending.Clear();
                foreach (var k in left.Keys.ToList())
                {
                    if (down.Contains(k)) continue;
                    if ((left[k] -= dt) <= Eps) { left.Remove(k); value.Remove(k); up.Add(k); }
                }
            }
            internal bool Held(T k) => left.ContainsKey(k) && !pending.Contains(k);
            internal void Clear() { left.Clear(); value.Clear(); down.Clear(); up.Clear(); pending.Clear(); }
        }
        internal static readonly Holds<KeyCode> Keys = new Holds<KeyCode>(EqualityComparer<KeyCode>.Default);
        internal static readonly Holds<string> Buttons = new Holds<string>(StringComparer.OrdinalIgnoreCase);
        internal static readonly Holds<string> Axes = new Holds<string>(StringComparer.OrdinalIgnoreCase);
        internal static Vector3 MousePosition = new Vector3(800, 600, 0);

        internal static void Tick(float dt)
        {
            Keys.Tick(dt); Buttons.Tick(dt); Axes.Tick(dt);
        }
        internal static void Reset()
        {
            Keys.Clear(); Buttons.Clear(); Axes.Clear();
            MousePosition = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
        }

        /// <summary>The event of this frame's OnGUI pass: the first key or mouse button that went down, else Repaint.</summary>
        internal static Event MakeEvent()
        {
            var e = new Event { type = EventType.Repaint, mousePosition = new Vector2(MousePosition.x, Screen.height - MousePosition.y) };
            foreach (var k in Keys.down)
            {
                if (k >= KeyCode.Mouse0 && k <= KeyCode.Mouse6) { e.type = EventType.MouseDown; e.button = k - KeyCode.Mouse0; e.clickCount = 1; }
                else { e.type = EventType.KeyDown; e.keyCode = k; e.character = Char(k); }
                break;
            }
            return e;
        }
        static char Char(KeyCode k)
        {
            if (k == KeyCode.Return) return '\n';
            if (k >= KeyCode.Space && k <= KeyCode.BackQuote) return (char)(int)k;
            if (k >= KeyCode.A && k <= KeyCode.Z) return (char)(int)k;
            return '\0';
        }

        /// <summary>A key by Unity's input name of a digit ("1") or by KeyCode name ("mouse 0" too).</summary>
        internal static bool TryParseKey(string name, out KeyCode k)
        {
            k = KeyCode.None;
            if (string.IsNullOrWhiteSpace(name)) return false;
            name = name.Trim();
            if (name.Length == 1 && char.IsDigit(name[0])) { k = KeyCode.Alpha0 + (name[0] - '0'); return true; }
            string n = name.Replace(" ", "");
            if (!int.TryParse(n, out _) && Enum.TryParse(n, true, out k)) return true;
            return false;
        }
        internal static KeyCode Key(string name)
        {
            if (TryParseKey(name, out var k)) return k;
            throw new ArgumentException("Input Key named: " + name + " is unknown");
        }
    }

    public sealed class Input
    {
        public static bool GetKey(KeyCode key) => InputState.Keys.Held(key);
        public static bool GetKeyDown(KeyCode key) => InputState.Keys.down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => InputState.Keys.up.Contains(key);
        public static bool GetKeyDown(string name) => GetKeyDown(InputState.Key(name));
        /// <summary>A named button is held when the player holds it, or holds its axis away from 0.</summary>
        public static bool GetButton(string name) => InputState.Buttons.Held(name) || GetAxisRaw(name) != 0;
        public static bool GetButtonDown(string name) => InputState.Buttons.down.Contains(name) || InputState.Axes.down.Contains(name);
        public static float GetAxis(string name) => GetAxisRaw(name);
        public static float GetAxisRaw(string name) => InputState.Axes.Held(name) && InputState.Axes.value.TryGetValue(name, out var v) ? v : 0f;
        public static bool GetMouseButton(int button) => GetKey(KeyCode.Mouse0 + button);
        public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);
        public static bool GetMouseButtonUp(int button) => GetKeyUp(KeyCode.Mouse0 + button);
        public static Vector3 mousePosition => InputState.MousePosition;
    }

    public enum EventType
    {
        MouseDown = 0, KeyDown = 4, KeyUp = 5, Repaint = 7
    }

    public sealed class Event
    {
        static Event current_ = new Event();
        /// <summary>The event of the OnGUI pass (never null here; outside OnGUI it is the last pass's event).</summary>
        public static Event current { get => current_; set => current_ = value ?? new Event(); }
        public EventType type = EventType.Repaint;
        public KeyCode keyCode;
        public char character;
        public int button, clickCount;
        public Vector2 mousePosition;
        public Event() { }
        public bool isKey => type == EventType.KeyDown || type == EventType.KeyUp;
        public override string ToString() => "Event:" + type + (isKey ? " " + keyCode : "");
    }

    public sealed class Screen
    {
        public static int width = 1600, height = 1200;
        public static bool showCursor = true;
        internal static void Reset() { width = 1600; height = 1200; showCursor = true; }
    }
}
