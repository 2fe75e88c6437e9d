// Stand-in for UnityEngine.Application and RuntimePlatform (platform checks, data folder, store/social links, exit); the host sets the platform and reads IsQuitRequested.
using System;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11,
		LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17,
	}

	public static class Application
	{
		static RuntimePlatform _platform = OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer
			: OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer;

		// The desktop player unless the host says otherwise.
		public static RuntimePlatform platform { get { return _platform; } set { _platform = value; } }
		public static int targetFrameRate { get; set; } = -1;
		public static string bundleIdentifier { get; set; } = "com.velnotia.animalsim";

		// GAME_DATA_DIR, or ~/.game-data; created on first use. On iOS that folder stands for the app's container and this is its Documents folder.
		public static string persistentDataPath
		{
			get
			{
				string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
				if (string.IsNullOrEmpty(dir))
					dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".game-data");
				if (_platform == RuntimePlatform.IPhonePlayer) dir = Path.Combine(dir, "Documents");
				Directory.CreateDirectory(dir);
				return dir;
			}
		}

		public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }

		// Quit only logs and raises the flag; the host ends the run when it sees it.
		public static bool IsQuitRequested { get; private set; }
		public static void Quit() { Console.WriteLine("Application.Quit"); IsQuitRequested = true; }
	}
}
