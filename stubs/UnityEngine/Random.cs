// Stand-in for the Unity engine: Random over System.Random, with a settable seed.
namespace UnityEngine
{
    public static class Random
    {
        static int sSeed = System.Environment.TickCount;
        static System.Random sRandom = new System.Random(sSeed);

        public static int seed
        {
            get { return sSeed; }
            set { sSeed = value; sRandom = new System.Random(value); }
        }

        /// <summary>A whole number from min up to, not including, max.</summary>
        public static int Range(int min, int max) { return min >= max ? min : sRandom.Next(min, max); }

        /// <summary>A number from min to max, both included.</summary>
        public static float Range(float min, float max) { return min + (float)sRandom.NextDouble() * (max - min); }

        public static float value { get { return (float)sRandom.NextDouble(); } }
    }
}
