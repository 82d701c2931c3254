// Engine stand-in: keyboard, mouse and touch state, fed by the host (UnityEngine.Host).
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        Escape = 27,
        Alpha1 = 49, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6,
        A = 97, M = 109, S = 115, W = 119,
        Mouse0 = 323
    }

    /// <summary>
    /// Unity's TouchPhase also has Moved and Stationary, which are missing here; Ended and Canceled
    /// keep Unity's values 3 and 4.
    /// </summary>
    public enum TouchPhase { Began, Ended = 3, Canceled }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        private static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> up = new HashSet<KeyCode>();
        internal static readonly List<Touch> touchList = new List<Touch>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static Vector3 mousePosition { get; internal set; }
        /// <summary>The characters typed this frame; '\b' is a backspace.</summary>
        public static string inputString { get; internal set; } = "";
        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);
        public static bool GetMouseButton(int button) => GetKey(KeyCode.Mouse0 + button);
        public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);
        public static bool GetMouseButtonUp(int button) => GetKeyUp(KeyCode.Mouse0 + button);
        /// <summary>
        /// An axis that was never set reads 0 here, whereas Unity rejects an axis name not defined
        /// in its input settings with an error.
        /// </summary>
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out var v) ? v : 0f;
        public static int touchCount => touchList.Count;
        public static Touch[] touches => touchList.ToArray();
        public static Touch GetTouch(int index) => touchList[index];

        internal static void Press(KeyCode key)
        {
            if (held.Add(key)) down.Add(key);
        }

        internal static void Release(KeyCode key)
        {
            if (held.Remove(key)) up.Add(key);
        }

        /// <summary>Down and up last one frame.</summary>
        internal static void EndFrame()
        {
            down.Clear();
            up.Clear();
            inputString = "";
            touchList.RemoveAll(t => t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled);
        }

        internal static void Reset()
        {
            held.Clear();
            EndFrame();
            touchList.Clear();
            axes.Clear();
            mousePosition = Vector3.zero;
        }
    }
}
