// Stand-in for UnityEngine.Input, Touch and TouchPhase (axes, keys, mouse and touches): values are what the host last set; EndFrame clears the one-frame flags.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public float deltaTime { get; set; }
		public int tapCount { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		static readonly Dictionary<string, float> _axes = new Dictionary<string, float>();
		static readonly HashSet<KeyCode> _held = new HashSet<KeyCode>(), _down = new HashSet<KeyCode>(), _up = new HashSet<KeyCode>(), _pressOnce = new HashSet<KeyCode>();
		static Vector3 _mouse, _lastTouchPos;
		static bool _touching;
		static TouchPhase _touchPhase;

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
			if (touching && !_touching) { _touchPhase = TouchPhase.Began; _lastTouchPos = _mouse; }
			_touching = touching;
		}

		internal static void EndFrame()
		{
			_down.Clear();
			_up.Clear();
			foreach (var k in _pressOnce) if (_held.Remove(k)) _up.Add(k);
			_pressOnce.Clear();
			if (_touching) { _touchPhase = _mouse == _lastTouchPos ? TouchPhase.Stationary : TouchPhase.Moved; _lastTouchPos = _mouse; }
		}

		public static void ResetForTests()
		{
			_axes.Clear(); _held.Clear(); _down.Clear(); _up.Clear(); _pressOnce.Clear();
			_mouse = Vector3.zero; _touching = false;
		}

		// ---- game side ----
		public static float GetAxis(string axisName) { float v; return axisName != null && _axes.TryGetValue(axisName, out v) ? v : 0f; }
		public static float GetAxisRaw(string axisName) { return GetAxis(axisName); }

		public static bool GetKey(KeyCode key) { return _held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return _down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return _up.Contains(key); }
		public static bool GetKey(string name) { return GetKey(KeyFromName(name)); }
		public static bool GetKeyDown(string name) { return GetKeyDown(KeyFromName(name)); }
		public static bool GetKeyUp(string name) { return GetKeyUp(KeyFromName(name)); }

		public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonUp(int button) { return GetKeyUp(KeyCode.Mouse0 + button); }

		// Unity's default buttons, each on its default keys.
		static KeyCode[] ButtonKeys(string name)
		{
			switch (name)
			{
				case "Fire1": return new[] { KeyCode.LeftControl, KeyCode.Mouse0 };
				case "Fire2": return new[] { KeyCode.LeftAlt, KeyCode.Mouse1 };
				case "Fire3": return new[] { KeyCode.LeftShift, KeyCode.Mouse2 };
				case "Jump": return new[] { KeyCode.Space };
				case "Submit": return new[] { KeyCode.Return, KeyCode.KeypadEnter };
				case "Cancel": return new[] { KeyCode.Escape };
				default: throw new ArgumentException("Input Button " + name + " is not setup.");
			}
		}
		public static bool GetButton(string name) { return Array.Exists(ButtonKeys(name), GetKey); }
		public static bool GetButtonDown(string name) { return Array.Exists(ButtonKeys(name), GetKeyDown); }
		public static bool GetButtonUp(string name) { return Array.Exists(ButtonKeys(name), GetKeyUp); }

		static KeyCode KeyFromName(string name)
		{
			string n = (name ?? "").Trim().ToLowerInvariant();
			switch (n)
			{
				case "up": return KeyCode.UpArrow;
				case "down": return KeyCode.DownArrow;
				case "left": return KeyCode.LeftArrow;
				case "right": return KeyCode.RightArrow;
				case "enter": return KeyCode.KeypadEnter;
				case "left ctrl": return KeyCode.LeftControl;
				case "right ctrl": return KeyCode.RightControl;
			}
			if (n.Length == 1 && n[0] >= '0' && n[0] <= '9') return KeyCode.Alpha0 + (n[0] - '0');
			if (n.Length == 3 && n[0] == '[' && n[2] == ']' && char.IsDigit(n[1])) return KeyCode.Keypad0 + (n[1] - '0');
			KeyCode k;
			if (n.Length > 0 && !char.IsDigit(n[0]) && Enum.TryParse(n.Replace(" ", ""), true, out k)) return k;
			throw new ArgumentException("Input Key named: " + name + " is unknown");
		}

		public static bool anyKey { get { return _held.Count > 0; } }
		public static bool anyKeyDown { get { return _down.Count > 0; } }
		public static string inputString { get { return ""; } }
		public static Vector3 mousePosition { get { return _mouse; } }
		public static Vector2 mouseScrollDelta { get { return Vector2.zero; } }
		public static Vector3 acceleration { get { return new Vector3(0f, 0f, -1f); } }
		public static bool touchSupported { get { return true; } }
		public static bool multiTouchEnabled { get; set; } = true;

		public static int touchCount { get { return _touching ? 1 : 0; } }
		public static Touch GetTouch(int index)
		{
			if (index < 0 || index >= touchCount) throw new ArgumentException("Index out of bounds.");
			return new Touch
			{
				fingerId = 0, position = _mouse, deltaPosition = _mouse - _lastTouchPos, deltaTime = Time.deltaTime, tapCount = 1, phase = _touchPhase
			};
		}
		public static Touch[] touches { get { return _touching ? new[] { GetTouch(0) } : new Touch[0]; } }
	}
}
