// Stand-in for the Unity engine: input comes from the Player's typed commands, so there are no touches; a key is pressed by the Player's `key NAME`.
namespace UnityEngine
{
    public static class Input
    {
        public static int touchCount { get { return 0; } }
        public static Touch GetTouch(int index) { throw new System.ArgumentException("Index out of bounds."); }
        public static bool GetKeyDown(KeyCode key) { return key != KeyCode.None && key == EngineRuntime.KeyDown; }
    }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public enum KeyCode { None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32 }
}
