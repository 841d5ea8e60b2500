// Stand-in for the Unity engine: time advances a fixed 1/30 s each frame, so runs repeat.
namespace UnityEngine
{
    public static class Time
    {
        public const float FrameSeconds = 1f / 30f;

        public static float time { get; private set; }
        public static float deltaTime { get { return FrameSeconds; } }
        public static float realtimeSinceStartup { get { return time; } }
        public static int frameCount { get; private set; }

        internal static void Advance() { frameCount++; time = frameCount * FrameSeconds; }
        internal static void Reset() { frameCount = 0; time = 0f; }
    }
}
