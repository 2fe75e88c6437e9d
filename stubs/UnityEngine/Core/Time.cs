// Stand-in for UnityEngine.Time (a simulated clock: every EngineHost frame lasts 0.02 s unscaled, one fixed step per frame).
using System;

namespace UnityEngine
{
	public static class Time
	{
		internal static double _t, _ut, _level, _fixed;
		internal static float _dt = EngineHost.FrameTime, _udt = EngineHost.FrameTime, _scale = 1f;
		internal static bool _inFixed;
		internal static int _frame;

		public static float deltaTime { get { return _inFixed ? fixedDeltaTime * _scale : _dt; } }
		public static float unscaledDeltaTime { get { return _inFixed ? fixedDeltaTime : _udt; } }
		public static float smoothDeltaTime { get { return _dt; } }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float fixedUnscaledDeltaTime { get { return fixedDeltaTime; } }
		public static float maximumDeltaTime { get; set; } = 0.3333333f;
		public static float time { get { return (float)_t; } }
		public static double timeAsDouble { get { return _t; } }
		public static float fixedTime { get { return (float)_fixed; } }
		public static float unscaledTime { get { return (float)_ut; } }
		public static float realtimeSinceStartup { get { return (float)_ut; } }
		public static float timeSinceLevelLoad { get { return (float)_level; } }
		public static int frameCount { get { return _frame; } }
		public static float timeScale
		{
			get { return _scale; }
			set { if (value < 0f) Debug.LogError("Time.timeScale is out of range. Needs to be between 0 and 100."); else _scale = value; }
		}

		internal static void Advance()
		{
			_frame++;
			_udt = EngineHost.FrameTime;
			_dt = _udt * _scale;
			_t += _dt; _ut += _udt; _level += _dt;
		}
		internal static void Reset() { _t = _ut = _level = _fixed = 0; _frame = 0; _scale = 1f; _dt = _udt = EngineHost.FrameTime; fixedDeltaTime = 0.02f; }
	}
}
