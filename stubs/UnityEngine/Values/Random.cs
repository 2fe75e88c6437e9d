// Stand-in for UnityEngine.Random (spawn positions, loot, tips, wheel and idle dialogs); the host's --seed reseeds it via InitState.

namespace UnityEngine
{
	public static class Random
	{
		static System.Random _rng = new System.Random();

		public static void InitState(int seed) { _rng = new System.Random(seed); }

		// Float range: min and max both included.
		public static float Range(float min, float max) { return min + (max - min) * value; }
		// Int range: max excluded; min when min == max; (max, min] when max < min, as in Unity.
		public static int Range(int min, int max)
		{
			if (min < max) return min + _rng.Next(max - min);
			if (min > max) return min - _rng.Next(min - max);
			return min;
		}

		public static float value { get { return (float)(_rng.Next(0, 16777217) / 16777216.0); } }
	}
}
