using UnityEngine;

namespace Nebula.Effects
{
    /// <summary>
    /// A shield around a ship for a time: shots stop at its radius and each hit is remembered
    /// (where it came from and when).
    /// </summary>
    public class ShieldEffect : MonoBehaviour
    {
        /// <summary>Radius of the shield at scale 1.</summary>
        public float radius = 5f;

        private float mTimer;

        public Color color { get; private set; }

        /// <summary>Direction from the shield's centre to the last hit, and the time of that hit.</summary>
        public Vector3 lastHitDirection { get; private set; }
        public float lastHitTime { get; private set; }

        public void Init(float time, Color color)
        {
            mTimer = time;
            this.color = color;
        }

        public float GetRadius()
        {
            Vector3 scale = transform.lossyScale;
            return radius * Mathf.Max(scale.x, Mathf.Max(scale.y, scale.z));
        }

        public void Hit(Transform source, Transform shield)
        {
            lastHitDirection = (source.position - shield.position).normalized;
            lastHitTime = Time.time;
        }

        void Update()
        {
            if (mTimer > 0f)
            {
                mTimer -= Time.deltaTime;
            }
        }
    }
}
