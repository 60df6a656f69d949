// Plain stand-in for the Unity engine (UnityEngine): only what this project calls.
namespace UnityEngine
{
    // Advanced by EngineLoop.Step with a fixed frame time.
    public static class Time
    {
        internal static double m_Time, m_UnscaledTime;

        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float time { get { return (float)m_Time; } }
        public static float unscaledTime { get { return (float)m_UnscaledTime; } }
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; internal set; }

        internal static void Reset()
        {
            m_Time = m_UnscaledTime = 0;
            deltaTime = unscaledDeltaTime = 0f;
            timeScale = 1f;
            frameCount = 0;
        }
    }
}
