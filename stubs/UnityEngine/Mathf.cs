// Stand-in for the Unity engine: the Mathf helpers the code calls.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Unity's Mathf has many more members, such as a float Min, Lerp and Floor; only these exist
    /// here.
    /// </summary>
    public static class Mathf
    {
        public const float PI = (float)Math.PI;

        public static float Clamp(float v, float min, float max) { return v < min ? min : v > max ? max : v; }
        public static int Clamp(int v, int min, int max) { return v < min ? min : v > max ? max : v; }
        public static float Clamp01(float v) { return Clamp(v, 0f, 1f); }
        public static float Abs(float v) { return Math.Abs(v); }
        public static int Abs(int v) { return Math.Abs(v); }
        public static float Max(float a, float b) { return a > b ? a : b; }
        public static int Max(int a, int b) { return a > b ? a : b; }
        public static int Min(int a, int b) { return a < b ? a : b; }
        public static float Round(float v) { return (float)Math.Round(v, MidpointRounding.ToEven); }
        public static int RoundToInt(float v) { return (int)Math.Round(v, MidpointRounding.ToEven); }
        public static int CeilToInt(float v) { return (int)Math.Ceiling(v); }
        public static float Sqrt(float v) { return (float)Math.Sqrt(v); }
    }
}
