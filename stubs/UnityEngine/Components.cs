// Engine stand-in: the built-in components the scripts use. They keep their values; nothing is rendered or simulated.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Light : Behaviour
    {
        public float intensity = 1f;
    }

    public partial class Material : Object
    {
        private Dictionary<string, object> properties = new Dictionary<string, object>();

        internal Material() { }
        public Material(Material source) { properties = new Dictionary<string, object>(source.properties); objectName = source.name; }

        public bool HasProperty(string name) => properties.ContainsKey(name);
        public void SetFloat(string name, float value) => properties[name] = value;
        public float GetFloat(string name) => properties.TryGetValue(name, out var v) && v is float f ? f : 0f;
        public void SetColor(string name, Color value) => properties[name] = value;
        public Color GetColor(string name) => properties.TryGetValue(name, out var v) && v is Color c ? c : new Color(0, 0, 0, 0);
        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
    }

    public partial class Renderer : Component
    {
        public bool enabled = true;
        public Material sharedMaterial;

        /// <summary>The first read gives this renderer its own copy of the shared material.</summary>
        public Material material
        {
            get
            {
                if (sharedMaterial == null) sharedMaterial = new Material();
                // The copy keeps the shared material's name, while the engine appends "
                // (Instance)" to the instance it makes.
                if (!ownsMaterial) { sharedMaterial = new Material(sharedMaterial); ownsMaterial = true; }
                return sharedMaterial;
            }
            set { sharedMaterial = value; ownsMaterial = false; }
        }

        [System.NonSerialized] private bool ownsMaterial;
    }

    public class MeshRenderer : Renderer { }

    public sealed class LineRenderer : Renderer
    {
        private Vector3[] positions = new Vector3[2];
        public void SetVertexCount(int count) => System.Array.Resize(ref positions, count);
        public void SetPosition(int index, Vector3 position) => positions[index] = position;
        public Vector3 GetPosition(int index) => positions[index];
    }

    public sealed partial class Camera : Behaviour
    {
        /// <summary>
        /// Any camera found counts here, with no check for the main-camera tag or for being
        /// enabled, both of which the engine requires.
        /// </summary>
        public static Camera main => FindObjectOfType<Camera>();
    }

    public sealed class Canvas : Behaviour
    {
        public float scaleFactor = 1f;
    }

    public sealed class Rigidbody : Component
    {
        public Vector3 velocity;
    }

    public class Collider : Component { }

    public sealed class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;

        /// <summary>Distance along the ray to the sphere (scaled as its object), or -1 when the ray misses it.</summary>
        internal float Hit(Ray ray)
        {
            Vector3 scale = transform.lossyScale;
            float r = radius * Mathf.Max(Mathf.Abs(scale.x), Mathf.Max(Mathf.Abs(scale.y), Mathf.Abs(scale.z)));
            Vector3 toCenter = transform.TransformPoint(center) - ray.origin;
            float along = Vector3.Dot(toCenter, ray.direction);
            float miss = toCenter.sqrMagnitude - along * along;
            return along >= 0f && miss <= r * r ? along - Mathf.Sqrt(r * r - miss) : -1f;
        }
    }

    public sealed class Animator : Behaviour
    {
        private Dictionary<string, bool> bools = new Dictionary<string, bool>();
        /// <summary>
        /// Any name is accepted and stored here, while the engine sets only parameters its
        /// controller defines and warns about other names.
        /// </summary>
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out var v) && v;
    }

    /// <summary>Drawing is the renderer's; the stand-in keeps the colour and draws nothing.</summary>
    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;
        public static void DrawSphere(Vector3 center, float radius) { }
        public static void DrawWireSphere(Vector3 center, float radius) { }
        public static void DrawLine(Vector3 from, Vector3 to) { }
    }
}
