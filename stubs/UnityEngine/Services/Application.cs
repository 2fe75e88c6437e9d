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

	public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }

	public static class Application
	{
		static RuntimePlatform _platform = OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer
			: OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer;

		// The desktop player unless the host says otherwise.
		public static RuntimePlatform platform { get { return _platform; } set { _platform = value; } }
		public static void SetPlatform(RuntimePlatform p) { _platform = p; }
		public static bool isMobilePlatform { get { return _platform == RuntimePlatform.Android || _platform == RuntimePlatform.IPhonePlayer; } }
		public static bool isEditor { get { return false; } }
		public static bool isPlaying { get { return true; } }
		public static bool runInBackground { get; set; }
		public static int targetFrameRate { get; set; } = -1;

		public static string version { get; set; } = "1.0";
		public static string productName { get; set; } = "Animal Sim";
		public static string companyName { get; set; } = "Velnotia";
		public static string bundleIdentifier { get; set; } = "com.velnotia.animalsim";
		public static string applicationIdentifier { get { return bundleIdentifier; } set { bundleIdentifier = value; } }
		public static NetworkReachability internetReachability { get; set; } = NetworkReachability.NotReachable;

		// GAME_DATA_DIR, or ~/.game-data; created on first use.
		public static string persistentDataPath
		{
			get
			{
				string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
				if (string.IsNullOrEmpty(dir))
					dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".game-data");
				Directory.CreateDirectory(dir);
				return dir;
			}
		}
		public static string temporaryCachePath { get { return persistentDataPath; } }
		public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); } }
		public static string streamingAssetsPath { get { return Path.Combine(dataPath, "StreamingAssets"); } }

		public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }

		// Quit only logs and raises the flag; the host ends the run when it sees it.
		public static bool IsQuitRequested { get; private set; }
		public static void Quit() { Console.WriteLine("Application.Quit"); IsQuitRequested = true; }
		public static void Quit(int exitCode) { Quit(); }
		public static void ResetQuitForTests() { IsQuitRequested = false; }
	}
}
