// Stand-in for UnityEngine.Random (spawn positions, loot, tips, wheel and idle dialogs); the host's --seed reseeds it via InitState.
using System;

namespace UnityEngine
{
	public static class Random
	{
		static System.Random _rng = new System.Random();
		static int _seed;

		public static void InitState(int seed) { _seed = seed; _rng = new System.Random(seed); }
		public static int seed { get { return _seed; } set { InitState(value); } }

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
		static float Signed() { return (float)(_rng.NextDouble() * 2.0 - 1.0); }

		public static Vector3 insideUnitSphere
		{
			get { while (true) { var v = new Vector3(Signed(), Signed(), Signed()); if (v.sqrMagnitude <= 1f) return v; } }
		}
		public static Vector2 insideUnitCircle
		{
			get { while (true) { var v = new Vector2(Signed(), Signed()); if (v.sqrMagnitude <= 1f) return v; } }
		}
		public static Vector3 onUnitSphere
		{
			get { while (true) { var v = insideUnitSphere; if (v.sqrMagnitude > 1e-6f) return v.normalized; } }
		}
	}
}
