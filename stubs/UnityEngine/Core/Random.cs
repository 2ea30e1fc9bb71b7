// Stand-in for Unity's Random (UnityEngine): ranges and random points drawn from one shared generator.
namespace UnityEngine
{
    public static class Random
    {
        static System.Random rng = new System.Random();

        // Starts the generator again from a seed (tests use it for repeatable runs).
        public static void InitState(int seed)
        {
            rng = new System.Random(seed);
        }

        // Integer range: max is exclusive (returns min when max <= min).
        public static int Range(int min, int max)
        {
            return max <= min ? min : rng.Next(min, max);
        }

        // Float range: both ends inclusive.
        public static float Range(float min, float max)
        {
            return min + (max - min) * value;
        }

        public static float value => (float)(rng.Next(0, 1 << 24) / (double)((1 << 24) - 1));

        public static Vector2 insideUnitCircle
        {
            get
            {
                double angle = rng.NextDouble() * 2 * System.Math.PI;
                double radius = System.Math.Sqrt(rng.NextDouble());
                return new Vector2((float)(radius * System.Math.Cos(angle)), (float)(radius * System.Math.Sin(angle)));
            }
        }
    }
}
