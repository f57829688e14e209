// The host's input and GUI side (stand-in for the player's screen, keyboard and mouse): what the player holds, clicks
// and types, and what the last OnGUI pass drew.
using System.Collections.Generic;

namespace UnityEngine
{
    public static partial class Host
    {
        /// <summary>Holds a key for that much game time: GetKeyDown (and a KeyDown event in OnGUI) in the next frame, GetKey until it ends, then GetKeyUp.</summary>
        public static void HoldKey(KeyCode key, float seconds) => InputState.Keys.Hold(key, seconds);
        /// <summary>Holds a named input button ("Fire1", "Camera Orbit"...) for that much game time.</summary>
        public static void HoldButton(string name, float seconds) => InputState.Buttons.Hold(name, seconds);
        /// <summary>GetAxis(name) answers value for that much game time, then 0.</summary>
        public static void SetAxis(string name, float value, float seconds) => InputState.Axes.Hold(name, seconds, value);
        /// <summary>Holds mouse button 0/1/2 for that much game time.</summary>
        public static void PressMouse(int button, float seconds) => InputState.Keys.Hold(KeyCode.Mouse0 + button, seconds);
        /// <summary>Input.mousePosition, in screen pixels from the bottom left.</summary>
        public static Vector3 MousePosition { get => InputState.MousePosition; set => InputState.MousePosition = value; }
        /// <summary>The next button whose text (or style name when it has no text) is this returns true once;
        /// "name#2" takes the second such button of a pass. Dropped with a log line when no button takes it within a few passes.</summary>
        public static void Click(string textOrStyle) => GuiFrame.Click(textOrStyle);
        /// <summary>The focused text field (or the first one) of the next OnGUI pass gets this text appended.</summary>
        public static void Type(string text) => GuiFrame.Type(text);
        /// <summary>What the last OnGUI pass drew, in order ("[label] text", "[button] text", "[button] &lt;style&gt;", ...).</summary>
        public static IReadOnlyList<string> GuiLines => GuiFrame.Last;
        /// <summary>The textures the last OnGUI pass drew, in order, with their screen rects (GUI pixels, y down).</summary>
        public static IReadOnlyList<(string name, Rect at)> DrawnTextures => GuiFrame.LastDrawn;
        /// <summary>Clears input, GUI record, pending clicks and the screen size (part of Reset).</summary>
        internal static void ResetGuiAndInput() { GuiFrame.Reset(); InputState.Reset(); Screen.Reset(); }
    }
}
