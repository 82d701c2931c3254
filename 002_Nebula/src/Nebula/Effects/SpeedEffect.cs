using UnityEngine;

namespace Nebula.Effects
{
    /// <summary>
    /// The trail of an accelerated ship: it follows the ship and fades in over the fade time while
    /// on, and out after Stop.
    /// </summary>
    public class SpeedEffect : MonoBehaviour
    {
        private float mFadeTime = 1f;

        public GameObject ship { get; private set; }
        public bool on { get; private set; }

        /// <summary>Visibility of the trail, 0..1.</summary>
        public float alpha { get; private set; }

        public void Init(float fadeTime, GameObject ship, bool on)
        {
            mFadeTime = Mathf.Max(fadeTime, 0.01f);
            this.ship = ship;
            this.on = on;
        }

        public void Stop()
        {
            on = false;
        }

        void Update()
        {
            float step = Time.deltaTime / mFadeTime;
            alpha = Mathf.Clamp01(alpha + (on ? step : -step));
            if (!on && alpha <= 0f)
            {
                Destroy(gameObject);
            }
        }
    }
}
