// Stand-in for UnityEngine.Time (a simulated clock: every EngineHost frame lasts 0.02 s unscaled, one fixed step per frame).

namespace UnityEngine
{
	public static class Time
	{
		internal static double _t, _ut, _level, _fixed;
		internal static float _dt = EngineHost.FrameTime, _udt = EngineHost.FrameTime, _scale = 1f;
		internal static bool _inFixed;
		internal static int _frame;

		public static float deltaTime { get { return _inFixed ? fixedDeltaTime * _scale : _dt; } }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float time { get { return (float)_t; } }
		public static int frameCount { get { return _frame; } }
		public static float timeScale
		{
			get { return _scale; }
			// Only negative values are rejected here; Unity also rejects values above 100.
			set { if (value < 0f) Debug.LogError("Time.timeScale is out of range. Needs to be between 0 and 100."); else _scale = value; }
		}

		internal static void Advance()
		{
			_frame++;
			_udt = EngineHost.FrameTime;
			_dt = _udt * _scale;
			_t += _dt; _ut += _udt; _level += _dt;
		}
	}
}
