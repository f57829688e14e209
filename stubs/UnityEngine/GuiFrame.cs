// Stand-in for Unity's immediate-mode GUI machinery: nothing is drawn; each OnGUI pass is recorded as readable lines,
// and the player's typed clicks and text reach the buttons and text fields of the following passes.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    /// <summary>The GUI record and the player's pending clicks/typing. The core loop calls Begin/End around each OnGUI pass.</summary>
    internal static class GuiFrame
    {
        /// <summary>Passes a click or typed text waits for its control before it is dropped.</summary>
        const int Patience = 5;
        static List<string> lines = new List<string>();
        internal static IReadOnlyList<string> Last = new string[0];
        /// <summary>The textures of the pass being drawn and of the last one, with where they were drawn.</summary>
        static List<(string name, Rect at)> drawn = new List<(string, Rect)>();
        internal static IReadOnlyList<(string name, Rect at)> LastDrawn = drawn;
        internal static int Indent;
        static readonly List<(string target, int index, int age)> clicks = new List<(string, int, int)>();
        static string typed; static int typedAge;
        internal static bool TypedTaken;
        static string focusedName, nextName;

        internal static void Reset()
        {
            lines = new List<string>(); Last = new string[0]; LastDrawn = drawn = new List<(string, Rect)>(); clicks.Clear(); typed = null; focusedName = nextName = null; knownNames.Clear();
            GUI.ResetState(); GUI.skin = null; GUI.depth = 0;
        }

        internal static void Begin()
        {
            lines = new List<string>(); drawn = new List<(string, Rect)>(); Indent = 0; TypedTaken = false; nextName = null;
            GUI.ResetState(); GUI.skin = null;
            Event.current = InputState.MakeEvent();
        }

        internal static void End()
        {
            // Text shown by enabled GUIText objects is part of what the player sees.
            foreach (var o in Object.FindObjectsOfType(typeof(GUIText)))
            {
                var g = o as GUIText;
                if (g != null && g.enabled && g.gameObject.activeInHierarchy && !string.IsNullOrEmpty(g.text)) lines.Add("[guitext] " + g.text);
            }
            Last = lines;
            LastDrawn = drawn;
            if (clicks.Count > 0)
            {
                var c = clicks[0];
                if (c.age + 1 >= Patience) { clicks.RemoveAt(0); Host.Log?.WriteLine("(click " + c.target + ": no such button; dropped)"); }
                else clicks[0] = (c.target, c.index, c.age + 1);
            }
            if (typed != null)
            {
                if (TypedTaken) typed = null;
                else if (++typedAge >= Patience) { Host.Log?.WriteLine("(type: no text field took it; dropped)"); typed = null; }
            }
        }

        internal static void AddTexture(string name, Rect at) { Add("texture", name); drawn.Add((name, at)); }

        internal static void Add(string kind, string text)
        {
            if (string.IsNullOrEmpty(text)) return;
            lines.Add(new string(' ', Indent * 2) + "[" + kind + "] " + text.Replace("\r", "").Replace("\n", " / "));
        }

        internal static void Click(string target)
        {
            target = target.Trim(); int index = 1; int hash = target.LastIndexOf('#');
            if (hash > 0 && int.TryParse(target.Substring(hash + 1), out int n) && n > 0) { index = n; target = target.Substring(0, hash); }
            clicks.Add((target, index, 0));
        }

        internal static void Type(string text) { typed = text; typedAge = 0; }
        /// <summary>A click or typed text still waits for its control.</summary>
        internal static bool Pending => clicks.Count > 0 || typed != null;

        /// <summary>The text a control shows for matching and printing: its text, else its style as "&lt;name&gt;".</summary>
        internal static string Label(GUIContent c, GUIStyle s)
        {
            if (c != null && !string.IsNullOrEmpty(c.text)) return c.text;
            return "<" + (s?.name ?? "") + ">";
        }

        /// <summary>Whether the pending click names this button; the click is used up when it does.</summary>
        internal static bool TakeClick(GUIContent c, GUIStyle s)
        {
            if (clicks.Count == 0) return false;
            var (target, index, _) = clicks[0];
            string text = c?.text ?? "";
            bool match = string.Equals(text.Replace("\n", " / "), target, StringComparison.OrdinalIgnoreCase) || string.Equals(text, target, StringComparison.OrdinalIgnoreCase)
                || (text.Length == 0 && s != null && (string.Equals(s.name, target, StringComparison.OrdinalIgnoreCase)
                    || string.Equals("<" + s.name + ">", target, StringComparison.OrdinalIgnoreCase)));
            if (!match) return false;
            if (index > 1) { clicks[0] = (target, index - 1, clicks[0].age); return false; }
            clicks.RemoveAt(0);
            return true;
        }

        /// <summary>A text field: takes the typed text when it is focused, or the first field drawn when none is focused.</summary>
        internal static string Field(string kind, string value, int maxLength, bool secret)
        {
            string name = nextName; nextName = null;
            value = value ?? "";
            // Typing goes to the focused field; while focus names no field (or nothing), to the first field drawn.
            bool focus = focusedName == null || focusedName == name || !knownNames.Contains(focusedName);
            if (typed != null && !TypedTaken && focus)
            {
                value += typed; TypedTaken = true;
                if (maxLength >= 0 && value.Length > maxLength) value = value.Substring(0, maxLength);
            }
            Add(kind, secret ? new string('*', value.Length) : value.Length == 0 ? "\"\"" : value);
            return value;
        }
        static readonly HashSet<string> knownNames = new HashSet<string>();

        internal static void SetNextName(string n) { nextName = n; if (n != null) knownNames.Add(n); }
        internal static void Focus(string n) => focusedName = string.IsNullOrEmpty(n) ? null : n;
        internal static string Num(float v) => v.ToString("0.##", CultureInfo.InvariantCulture);
    }

    public class GUI
    {
        public delegate void WindowFunction(int id);
        static GUISkin skin_, defaultSkin;
        public static GUISkin skin
        {
            get => skin_ != null ? skin_ : (defaultSkin ??= new GUISkin { name = "GameSkin" });
            set => skin_ = value;
        }
        public static Color color = Color.white;
        public static int depth;
        public static Matrix4x4 matrix = Matrix4x4.identity;
        public static string tooltip = string.Empty;
        internal static void ResetState()
        {
            color = Color.white;
            matrix = Matrix4x4.identity; tooltip = string.Empty; groups = 0;
        }
        static int groups;

        static GUIContent C(string t) => new GUIContent(t);
        static void Show(string kind, GUIContent c)
        {
            if (!string.IsNullOrEmpty(c?.text)) GuiFrame.Add(kind, c.text);
            else if (c?.image != null && !string.IsNullOrEmpty(c.image.name)) GuiFrame.Add("texture", c.image.name);
        }
        static bool Press(string kind, GUIContent c, GUIStyle s)
        {
            GuiFrame.Add(kind, GuiFrame.Label(c, s));
            bool hit = GuiFrame.TakeClick(c, s);
            if (hit && !string.IsNullOrEmpty(c?.tooltip)) tooltip = c.tooltip;
            return hit;
        }

        public static void Label(Rect r, string text) => Show("label", C(text));
        public static void Label(Rect r, string text, GUIStyle style) => Show("label", C(text));

        /// <summary>
        /// The rect is ignored here. The button returns true only in a pass where the player's
        /// pending click names its text, or its style name when the text is empty. Unity instead
        /// tests the mouse against the rect.
        /// </summary>
        public static bool Button(Rect r, string text) => Press("button", C(text), skin.button);
        public static bool Button(Rect r, string text, GUIStyle style) => Press("button", C(text), style);
        public static bool Button(Rect r, GUIContent c, GUIStyle style) => Press("button", c, style);

        /// <summary>
        /// Returns true once per matching click, like Button. Unity's RepeatButton stays true every
        /// frame while the mouse is held down on it.
        /// </summary>
        public static bool RepeatButton(Rect r, string text, GUIStyle style) => Press("button", C(text), style);

        internal static bool DoToggle(bool value, GUIContent c, GUIStyle s)
        {
            if (GuiFrame.TakeClick(c, s)) value = !value;
            GuiFrame.Add("toggle", GuiFrame.Label(c, s) + (value ? " on" : " off"));
            return value;
        }
        public static bool Toggle(Rect r, bool value, string text) => DoToggle(value, C(text), skin.toggle);

        internal static int DoChoice(string kind, int selected, GUIContent[] items, GUIStyle s)
        {
            for (int i = 0; i < items.Length; i++) if (GuiFrame.TakeClick(items[i], s)) { selected = i; break; }
            var parts = new List<string>();
            for (int i = 0; i < items.Length; i++)
            {
                string t = GuiFrame.Label(items[i], s);
                parts.Add(i == selected ? "[" + t + "]" : t);
            }
            GuiFrame.Add(kind, string.Join(" | ", parts));
            return selected;
        }
        static GUIContent[] Cs(string[] a) => Array.ConvertAll(a ?? new string[0], C);
        public static int Toolbar(Rect r, int selected, string[] texts) => DoChoice("toolbar", selected, Cs(texts), skin.button);
        /// <summary>
        /// xCount is ignored, and the choices are recorded on one line.
        /// </summary>
        public static int SelectionGrid(Rect r, int selected, string[] texts, int xCount) => DoChoice("grid", selected, Cs(texts), skin.button);

        public static string TextField(Rect r, string text, int maxLength, GUIStyle style) => GuiFrame.Field("textfield", text, maxLength, false);

        static float Slide(float v) { GuiFrame.Add("slider", GuiFrame.Num(v)); return v; }
        /// <summary>
        /// Returns value unchanged and ignores the range and both styles, so the slider never
        /// moves. In Unity the player can drag it.
        /// </summary>
        public static float HorizontalSlider(Rect r, float value, float left, float right, GUIStyle slider, GUIStyle thumb) => Slide(value);

        static void Tex(Rect r, Texture t) { if (t != null && !string.IsNullOrEmpty(t.name)) GuiFrame.AddTexture(t.name, r); }
        public static void DrawTexture(Rect r, Texture image) => Tex(r, image);
        public static void DrawTexture(Rect r, Texture image, ScaleMode scaleMode) => Tex(r, image);
        public static void DrawTexture(Rect r, Texture image, ScaleMode scaleMode, bool alphaBlend) => Tex(r, image);
        /// <summary>
        /// scaleMode, alphaBlend and imageAspect are ignored; only the texture's name and rect are
        /// recorded.
        /// </summary>
        public static void DrawTexture(Rect r, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect) => Tex(r, image);

        /// <summary>Draws the window's frame and calls func(id) at once; its contents are indented in the record.</summary>
        static Rect DoWindow(string kind, int id, Rect r, WindowFunction func, GUIContent c, GUIStyle s)
        {
            GuiFrame.Add(kind, GuiFrame.Label(c, s));
            GuiFrame.Indent++;
            Matrix4x4 m = matrix; Color col = color;
            try { func?.Invoke(id); }
            finally { GuiFrame.Indent--; matrix = m; color = col; }
            return r;
        }
        /// <summary>
        /// Calls the window function at once, inside the caller's pass, and always returns r
        /// unchanged. The window therefore never moves, whereas Unity lets the player drag it.
        /// </summary>
        public static Rect Window(int id, Rect r, WindowFunction func, string text, GUIStyle style) => DoWindow("window", id, r, func, C(text), style);
        /// <summary>
        /// Does nothing here; Unity brings that window to the front.
        /// </summary>
        public static void FocusWindow(int windowID) { }

        /// <summary>
        /// Only counts nesting. Rects inside the group are not offset by the group's position as
        /// they are in Unity.
        /// </summary>
        public static void BeginGroup(Rect r) { groups++; }
        public static void EndGroup() { if (groups > 0) groups--; }
        /// <summary>
        /// Returns scrollPosition unchanged, so the view never scrolls, unlike Unity's response to
        /// scrollbar or wheel input.
        /// </summary>
        public static Vector2 BeginScrollView(Rect r, Vector2 scrollPosition, Rect viewRect) { groups++; return scrollPosition; }
        public static void EndScrollView() => EndGroup();

        public static void SetNextControlName(string name) => GuiFrame.SetNextName(name);
        public static void FocusControl(string name) => GuiFrame.Focus(name);
    }

    public class GUILayoutOption { }

    /// <summary>Automatic layout: the same record as GUI; positions are not computed.</summary>
    public class GUILayout
    {
        static readonly Rect R = new Rect();
        public static void Label(string text, params GUILayoutOption[] o) => GUI.Label(R, text);
        public static void BeginArea(Rect r) => GUI.BeginGroup(r);
        public static void EndArea() => GUI.EndGroup();
    }

    public class GUIUtility
    {
        public static void RotateAroundPivot(float angle, Vector2 pivot)
        {
            Vector3 p = new Vector3(pivot.x, pivot.y, 0);
            GUI.matrix = Matrix4x4.TRS(p, Quaternion.Euler(0, 0, angle), Vector3.one) * Matrix4x4.TRS(-p, Quaternion.identity, Vector3.one) * GUI.matrix;
        }
    }
}
