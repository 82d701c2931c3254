// Engine stand-in: the camera's projection as plain math (screen = Screen.width x Screen.height pixels, origin
// bottom-left), rays, and ray casts against the sphere colliders of active objects (nothing else is simulated).
using System.Linq;

namespace UnityEngine
{
    public sealed partial class Camera
    {
        public float fieldOfView = 60f;
        public float nearClipPlane = 0.3f;
        public float farClipPlane = 1000f;
        public bool orthographic;
        public float orthographicSize = 5f;

        public int pixelWidth => Screen.width;
        public int pixelHeight => Screen.height;
        public float aspect => (float)Screen.width / Screen.height;

        /// <summary>Half extents of the view at distance 1 (perspective) or of the whole view (orthographic).</summary>
        private Vector2 HalfView()
        {
            float h = orthographic ? orthographicSize : Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            return new Vector2(h * aspect, h);
        }

        /// <summary>x, y in pixels; z is the distance in front of the camera (negative behind it).</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            Vector2 half = HalfView();
            float d = orthographic || local.z == 0f ? 1f : local.z;
            return new Vector3((local.x / d / half.x + 1f) * 0.5f * pixelWidth, (local.y / d / half.y + 1f) * 0.5f * pixelHeight, local.z);
        }

        /// <summary>The ray from the near plane through a screen point.</summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector2 v = ViewOffset(position);
            Quaternion r = transform.rotation;
            if (orthographic) return new Ray(transform.position + r * new Vector3(v.x, v.y, nearClipPlane), r * Vector3.forward);
            Vector3 dir = new Vector3(v.x, v.y, 1f);
            return new Ray(transform.position + r * (dir * nearClipPlane), r * dir);
        }

        private Vector2 ViewOffset(Vector3 screen)
        {
            Vector2 half = HalfView();
            return new Vector2((screen.x / pixelWidth * 2f - 1f) * half.x, (screen.y / pixelHeight * 2f - 1f) * half.y);
        }
    }

    public struct Ray
    {
        private Vector3 originValue, directionValue;
        public Ray(Vector3 origin, Vector3 direction) { originValue = origin; directionValue = direction.normalized; }
        public Vector3 origin { get { return originValue; } set { originValue = value; } }
        public Vector3 direction { get { return directionValue; } set { directionValue = value.normalized; } }
        public override string ToString() => "Origin: " + originValue + ", Dir: " + directionValue;
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public float distance { get; internal set; }
        public Transform transform => collider != null ? collider.transform : null;
    }

    /// <summary>Only sphere colliders are hit: those of active objects that the ray passes through ahead of its origin, nearest first.</summary>
    public static class Physics
    {
        public static RaycastHit[] RaycastAll(Ray ray) =>
            Object.FindObjectsOfType<SphereCollider>().Select(c => new RaycastHit { collider = c, distance = c.Hit(ray) }).Where(h => h.distance >= 0f).OrderBy(h => h.distance).ToArray();
    }
}
