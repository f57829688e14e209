// Stand-in for Unity's GUI value types: Color, Rect, Font, GUIContent, GUIStyle, GUISkin
// and the GUI enums. Nothing is rendered; styles and skins only carry names and settings.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public Color(float r, float g, float b) : this(r, g, b, 1f) { }
        public static Color red => new Color(1, 0, 0);
        public static Color green => new Color(0, 1, 0);
        public static Color blue => new Color(0, 0, 1);
        public static Color white => new Color(1, 1, 1);
        public static Color black => new Color(0, 0, 0);
        public static Color yellow => new Color(1, 0.92156863f, 0.015686275f);
        public static Color cyan => new Color(0, 1, 1);
        public static Color magenta => new Color(1, 0, 1);
        public static Color gray => new Color(0.5f, 0.5f, 0.5f);
        public static Color Lerp(Color a, Color b, float t)
        {
            t = t < 0 ? 0 : t > 1 ? 1 : t;
            return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
        }
        /// <summary>
        /// Compares the components exactly. Unity's Color equality tolerates a tiny difference.
        /// </summary>
        public static bool operator ==(Color a, Color b) => a.r == b.r && a.g == b.g && a.b == b.b && a.a == b.a;
        public static bool operator !=(Color a, Color b) => !(a == b);
        public override bool Equals(object o) => o is Color c && c == this;
        public override int GetHashCode() => (r, g, b, a).GetHashCode();
        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
        /// <summary>
        /// The edge properties are read-only here. In Unity, setting xMin, yMin, xMax or yMax moves
        /// that edge and resizes the rect.
        /// </summary>
        public float xMin { get => x; }
        public float yMin { get => y; }
        public float xMax { get => x + width; }
        public float yMax { get => y + height; }
        public bool Contains(Vector2 p) => p.x >= xMin && p.x < xMax && p.y >= yMin && p.y < yMax;
        public static bool operator ==(Rect a, Rect b) => a.x == b.x && a.y == b.y && a.width == b.width && a.height == b.height;
        public static bool operator !=(Rect a, Rect b) => !(a == b);
        public override bool Equals(object o) => o is Rect r && r == this;
        public override int GetHashCode() => (x, y, width, height).GetHashCode();
        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "(x:{0:F2}, y:{1:F2}, width:{2:F2}, height:{3:F2})", x, y, width, height);
    }

    /// <summary>
    /// Lacks Unity's ScaleAndCrop member, which has the value 1.
    /// </summary>
    public enum ScaleMode { StretchToFill = 0, ScaleToFit = 2 }

    public class Font : Object
    {
        public Font(string name) { this.name = name; }
    }

    public class GUIContent
    {
        public string text = string.Empty;
        public Texture image;
        public string tooltip = string.Empty;
        public GUIContent(string text) { this.text = text ?? string.Empty; }
        public GUIContent(string text, string tooltip) : this(text) { this.tooltip = tooltip ?? string.Empty; }
        public override string ToString() => text;
    }

    public class GUIStyle
    {
        public string name = string.Empty;
        public float fixedWidth, fixedHeight;
        public GUIStyle() { }
        public GUIStyle(GUIStyle other)
        {
            if (other == null) return;
            name = other.name;
            fixedWidth = other.fixedWidth; fixedHeight = other.fixedHeight;
        }
        /// <summary>The style of that name in the current GUI.skin, or a plain style with that name when the skin lacks it.</summary>
        public static implicit operator GUIStyle(string name) => GUI.skin.FindStyle(name) ?? new GUIStyle { name = name ?? string.Empty };
        public override string ToString() => name;
    }

    public class GUISkin : Object
    {
        public GUIStyle box = S("box"), button = S("button"), toggle = S("toggle"), label = S("label"), textField = S("textfield"),
            textArea = S("textarea"), window = S("window"), horizontalSlider = S("horizontalslider"),
            horizontalSliderThumb = S("horizontalsliderthumb"), verticalSlider = S("verticalslider"),
            verticalSliderThumb = S("verticalsliderthumb"), horizontalScrollbar = S("horizontalscrollbar"),
            horizontalScrollbarThumb = S("horizontalscrollbarthumb"), horizontalScrollbarLeftButton = S("horizontalscrollbarleftbutton"),
            horizontalScrollbarRightButton = S("horizontalscrollbarrightbutton"), verticalScrollbar = S("verticalscrollbar"),
            verticalScrollbarThumb = S("verticalscrollbarthumb"), verticalScrollbarUpButton = S("verticalscrollbarupbutton"),
            verticalScrollbarDownButton = S("verticalscrollbardownbutton"), scrollView = S("scrollview");
        public GUIStyle[] customStyles = new GUIStyle[0];
        static GUIStyle S(string n) => new GUIStyle { name = n };
        public GUISkin() { name = "GUISkin"; }
        IEnumerable<GUIStyle> All()
        {
            yield return box; yield return button; yield return toggle; yield return label; yield return textField; yield return textArea;
            yield return window; yield return horizontalSlider; yield return horizontalSliderThumb; yield return verticalSlider;
            yield return verticalSliderThumb; yield return horizontalScrollbar; yield return horizontalScrollbarThumb;
            yield return horizontalScrollbarLeftButton; yield return horizontalScrollbarRightButton; yield return verticalScrollbar;
            yield return verticalScrollbarThumb; yield return verticalScrollbarUpButton; yield return verticalScrollbarDownButton;
            yield return scrollView;
            if (customStyles != null) foreach (var s in customStyles) yield return s;
        }
        /// <summary>The style of that name (case-insensitive, like Unity), or null.</summary>
        public GUIStyle FindStyle(string styleName)
        {
            if (string.IsNullOrEmpty(styleName)) return null;
            foreach (var s in All()) if (s != null && string.Equals(s.name, styleName, StringComparison.OrdinalIgnoreCase)) return s;
            return null;
        }
    }
}
