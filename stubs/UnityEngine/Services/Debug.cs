// Stand-in for UnityEngine.Debug (the game's log calls): each call prints one line to standard output; drawing is a no-op.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		public static bool isDebugBuild { get { return true; } }

		static string Str(object message) { return message == null ? "Null" : message.ToString(); }
		static string Fmt(string format, object[] args) { return args == null || args.Length == 0 ? format : string.Format(System.Globalization.CultureInfo.InvariantCulture, format, args); }

		public static void Log(object message) { Console.WriteLine(Str(message)); }
		public static void Log(object message, Object context) { Log(message); }
		public static void LogFormat(string format, params object[] args) { Log(Fmt(format, args)); }
		public static void LogFormat(Object context, string format, params object[] args) { Log(Fmt(format, args)); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + Str(message)); }
		public static void LogWarning(object message, Object context) { LogWarning(message); }
		public static void LogWarningFormat(string format, params object[] args) { LogWarning(Fmt(format, args)); }
		public static void LogError(object message) { Console.WriteLine("Error: " + Str(message)); }
		public static void LogError(object message, Object context) { LogError(message); }
		public static void LogErrorFormat(string format, params object[] args) { LogError(Fmt(format, args)); }
		public static void LogException(Exception exception) { Console.WriteLine("Error: " + exception.GetType().Name + ": " + exception.Message); }
		public static void LogException(Exception exception, Object context) { LogException(exception); }

		public static void Assert(bool condition) { if (!condition) LogError("Assertion failed"); }
		public static void Assert(bool condition, object message) { if (!condition) LogError(message); }

		public static void DrawLine(Vector3 start, Vector3 end) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration = 0f, bool depthTest = true) { }
		public static void DrawRay(Vector3 start, Vector3 dir) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration = 0f, bool depthTest = true) { }
		public static void Break() { }
	}
}
