// Stands in for Unity's UnityEngine.Random.
namespace UnityEngine
{
    public static class Random
    {
        static System.Random rng = new System.Random();

        // Float range: both ends included.
        public static float Range(float min, float max)
        {
            return min + (max - min) * (float)(rng.Next(0, 16777217) / 16777216.0);
        }

        // Int range: max excluded (min when the two are equal; reversed ranges give (max, min]).
        public static int Range(int min, int max)
        {
            if (min == max) return min;
            if (min < max) return rng.Next(min, max);
            return min - rng.Next(0, min - max);
        }
    }
}
