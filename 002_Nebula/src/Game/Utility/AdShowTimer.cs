using UnityEngine;

namespace Game.Utility
{
    /// <summary>
    /// The timer on the ad button: the time since it was started, counted in minutes or in seconds.
    /// </summary>
    public class AdShowTimer : MonoBehaviour
    {
        private float mElapsed;

        public bool inMinutes { get; private set; }

        /// <summary>The elapsed time in the timer's unit.</summary>
        public int value
        {
            get { return (int)(inMinutes ? mElapsed / 60f : mElapsed); }
        }

        public void Init(bool minutes)
        {
            inMinutes = minutes;
            mElapsed = 0f;
        }

        void Update()
        {
            mElapsed += Time.deltaTime;
        }
    }
}
