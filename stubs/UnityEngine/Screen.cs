// Stand-in for the Unity engine: a fixed-size screen that draws nothing.
namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get { return 960; } }
        public static int height { get { return 640; } }
        public static int sleepTimeout { get; set; } = -2;
    }
}
