// Stand-in for UnityEngine.Input (axes, keys, mouse and touches): values are what the host last set; EndFrame clears the one-frame flags.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		static readonly Dictionary<string, float> _axes = new Dictionary<string, float>();
		static readonly HashSet<KeyCode> _held = new HashSet<KeyCode>(), _down = new HashSet<KeyCode>(), _up = new HashSet<KeyCode>(), _pressOnce = new HashSet<KeyCode>();
		static Vector3 _mouse;
		static bool _touching;

		// ---- host side ----
		public static void SetAxis(string axisName, float value) { _axes[axisName] = value; }

		public static void SetKey(KeyCode key, bool down)
		{
			if (down) { if (_held.Add(key)) _down.Add(key); }
			else if (_held.Remove(key)) _up.Add(key);
			_pressOnce.Remove(key);
		}

		// Down (and held) for this frame only; released at the end of the frame.
		public static void PressKey(KeyCode key)
		{
			if (_held.Add(key)) _down.Add(key);
			_pressOnce.Add(key);
		}

		public static void SetMouse(Vector3 position, bool button)
		{
			_mouse = position;
			SetKey(KeyCode.Mouse0, button);
		}

		// One finger at the mouse position while set.
		public static void SetTouch(bool touching)
		{
			_touching = touching;
		}

		internal static void EndFrame()
		{
			_down.Clear();
			_up.Clear();
			foreach (var k in _pressOnce) if (_held.Remove(k)) _up.Add(k);
			_pressOnce.Clear();
		}

		// ---- game side ----
		public static float GetAxis(string axisName) { float v; return axisName != null && _axes.TryGetValue(axisName, out v) ? v : 0f; }

		public static bool GetKey(KeyCode key) { return _held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return _down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return _up.Contains(key); }

		public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonUp(int button) { return GetKeyUp(KeyCode.Mouse0 + button); }
		public static Vector3 mousePosition { get { return _mouse; } }

		public static int touchCount { get { return _touching ? 1 : 0; } }
	}
}
