// Engine stand-in: frame time, advanced by the host's frames, and the fixed-step clock of FixedUpdate.
namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; private set; }
        public static float time { get; private set; }
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; private set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float fixedTime { get; private set; }

        private static float frameDeltaTime;

        internal static void Advance(float dt)
        {
            deltaTime = frameDeltaTime = dt * timeScale;
            time += deltaTime;
            frameCount++;
        }

        /// <summary>Whether the fixed clock has one more step to catch up with the frame's time; while stepping, deltaTime is the fixed step.</summary>
        internal static bool FixedStep()
        {
            if (fixedTime + fixedDeltaTime > time)
            {
                deltaTime = frameDeltaTime;
                return false;
            }
            fixedTime += fixedDeltaTime;
            deltaTime = fixedDeltaTime;
            return true;
        }

        internal static void Reset()
        {
            deltaTime = frameDeltaTime = 0f;
            time = fixedTime = 0f;
            frameCount = 0;
            timeScale = 1f;
        }
    }
}
