// Stand-in for Unity's UnityEngine.Random: one shared generator. Range(int, int) leaves out the max
// (and returns min when they are equal); Range(float, float) and value include both ends.
// InitState sets the seed, so that a run can be repeated.
namespace UnityEngine
{
    public static class Random
    {
        static System.Random generator = new System.Random();

        public static void InitState(int seed) { generator = new System.Random(seed); }

        /// <summary>A float in [0, 1], both ends included.</summary>
        public static float value => generator.Next(0, (1 << 24) + 1) / (float)(1 << 24);

        public static float Range(float min, float max) => min + (max - min) * value;

        public static int Range(int min, int max)
        {
            if (min < max) return min + generator.Next(max - min);
            if (min > max) return min - generator.Next(min - max);
            return min;
        }
    }
}
