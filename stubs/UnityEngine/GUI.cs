// Engine stand-in: the immediate-mode GUI. The loop calls OnGUI once a frame after LateUpdate; nothing is drawn,
// but each pass keeps the controls it was asked to draw for the host. A button is pressed in the pass for which
// the host named its label; sliders keep their value.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class GUI
    {
        private static GUISkin skinValue;

        public static GUISkin skin { get { return skinValue ?? (skinValue = new GUISkin()); } set { skinValue = value; } }

        /// <summary>The controls of the last OnGUI pass: kind, position and text.</summary>
        internal static readonly List<(string kind, Rect position, string text)> drawn = new List<(string, Rect, string)>();
        /// <summary>The label of the button the host presses in the next pass, and whether a button of it was drawn.</summary>
        internal static string pressedLabel;
        internal static bool pressTaken;

        public static void Label(Rect position, string text) => drawn.Add(("Label", position, text));
        public static void Label(Rect position, string text, GUIStyle style) => Label(position, text);
        public static void Box(Rect position, string text) => drawn.Add(("Box", position, text));
        public static void Box(Rect position, string text, GUIStyle style) => Box(position, text);

        public static bool Button(Rect position, string text)
        {
            drawn.Add(("Button", position, text));
            if (text != pressedLabel) return false;
            pressTaken = true;
            return true;
        }

        public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue)
        {
            drawn.Add(("HorizontalSlider", position, value.ToString(System.Globalization.CultureInfo.InvariantCulture)));
            return value;
        }

        internal static void BeginPass()
        {
            drawn.Clear();
            pressTaken = false;
        }

        internal static void Reset()
        {
            drawn.Clear();
            pressedLabel = null;
            pressTaken = false;
            skinValue = null;
        }
        public static void BeginGroup(Rect position) { }
        public static void EndGroup() { }
    }

    public class GUISkin : Object
    {
        public GUIStyle box = new GUIStyle { name = "box" };
        public GUIStyle button = new GUIStyle { name = "button" };
        public GUIStyle label = new GUIStyle { name = "label" };
        public GUIStyle textField = new GUIStyle { name = "textfield" };
        public GUIStyle toggle = new GUIStyle { name = "toggle" };
        public GUIStyle window = new GUIStyle { name = "window" };
        public GUIStyle[] customStyles = new GUIStyle[0];

        /// <summary>The style with that name (case ignored), or null.</summary>
        public GUIStyle FindStyle(string styleName) =>
            new[] { box, button, label, textField, toggle, window }.Concat(customStyles)
                .FirstOrDefault(s => s != null && string.Equals(s.name, styleName, StringComparison.OrdinalIgnoreCase));

        /// <summary>As FindStyle, but a missing style is logged and answered with GUIStyle.none.</summary>
        public GUIStyle GetStyle(string styleName)
        {
            var s = FindStyle(styleName);
            if (s != null) return s;
            Debug.LogWarning("Unable to find style '" + styleName + "' in skin '" + name + "'");
            return GUIStyle.none;
        }
    }

    [Serializable]
    public class GUIStyle
    {
        public string name = "";

        public static GUIStyle none => new GUIStyle();
    }
}
