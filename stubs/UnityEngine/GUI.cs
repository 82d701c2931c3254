// Engine stand-in: the immediate-mode GUI. The stand-in's loop never calls OnGUI; these calls draw nothing,
// buttons are never pressed and sliders keep their value.
using System;
using System.Linq;

namespace UnityEngine
{
    public static class GUI
    {
        private static GUISkin skinValue;

        public static GUISkin skin { get { return skinValue ?? (skinValue = new GUISkin()); } set { skinValue = value; } }

        public static void Label(Rect position, string text) { }
        public static void Label(Rect position, string text, GUIStyle style) { }
        public static void Box(Rect position, string text) { }
        public static void Box(Rect position, string text, GUIStyle style) { }
        public static bool Button(Rect position, string text) => false;
        public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue) => value;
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
