// Stand-in for UnityEngine.Debug (the game's log calls): each call prints one line to standard output.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		static string Str(object message) { return message == null ? "Null" : message.ToString(); }
		static string Fmt(string format, object[] args) { return args == null || args.Length == 0 ? format : string.Format(System.Globalization.CultureInfo.InvariantCulture, format, args); }

		public static void Log(object message) { Console.WriteLine(Str(message)); }
		public static void LogFormat(string format, params object[] args) { Log(Fmt(format, args)); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + Str(message)); }
		public static void LogError(object message) { Console.WriteLine("Error: " + Str(message)); }
	}
}
