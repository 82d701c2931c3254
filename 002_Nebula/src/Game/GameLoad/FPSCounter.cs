using UnityEngine;

namespace Game.GameLoad
{
    /// <summary>
    /// Counts the frames of each second while enabled; fps is the count of the last whole second.
    /// </summary>
    public class FPSCounter : MonoBehaviour
    {
        private int mFrames;
        private float mTime;

        public int fps { get; private set; }

        void Update()
        {
            mFrames++;
            mTime += Time.deltaTime;
            if (mTime >= 1f)
            {
                fps = mFrames;
                mFrames = 0;
                mTime -= 1f;
            }
        }
    }
}
