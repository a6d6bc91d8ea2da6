// Engine stand-in: Time moves a fixed step each frame (1/30 s, or 1/captureFramerate when set).
namespace UnityEngine
{
    public static class Time
    {
        const float DefaultStep = 1f / 30f;
        static int s_CaptureFramerate;
        static float s_UnscaledDeltaTime = DefaultStep;

        public static float timeScale { get; set; } = 1f;
        public static float deltaTime { get { return frameCount == 0 ? 0f : s_UnscaledDeltaTime * timeScale; } }
        public static float unscaledDeltaTime { get { return frameCount == 0 ? 0f : s_UnscaledDeltaTime; } }
        public static float smoothDeltaTime { get { return deltaTime; } }
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float timeSinceLevelLoad { get { return time - s_LevelLoadTime; } }
        /// <summary>
        /// Grows by the fixed step of each frame, not with wall-clock time as in Unity.
        /// </summary>
        public static float realtimeSinceStartup { get { return unscaledTime; } }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        /// <summary>
        /// Follows time, where Unity advances it in steps of fixedDeltaTime.
        /// </summary>
        public static float fixedTime { get { return time; } }
        public static float fixedUnscaledDeltaTime { get { return fixedDeltaTime; } }
        public static float maximumDeltaTime { get; set; } = 1f / 3f;
        public static int frameCount { get; private set; }
        static float s_LevelLoadTime;

        public static int captureFramerate
        {
            get { return s_CaptureFramerate; }
            set
            {
                s_CaptureFramerate = value;
                s_UnscaledDeltaTime = value > 0 ? 1f / value : DefaultStep;
            }
        }

        internal static void Advance()
        {
            frameCount++;
            unscaledTime += s_UnscaledDeltaTime;
            time += s_UnscaledDeltaTime * timeScale;
        }

        internal static void LevelLoaded() { s_LevelLoadTime = time; }

        internal static void Reset()
        {
            frameCount = 0;
            time = unscaledTime = s_LevelLoadTime = 0f;
            timeScale = 1f;
        }
    }
}
