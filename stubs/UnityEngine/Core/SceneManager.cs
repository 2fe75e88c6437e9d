// Stand-in for UnityEngine.SceneManagement (scene loads carried out by EngineHost at the end of the frame with the host's builders).
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single = 0, Additive = 1 }

	/// <summary>
	/// This stub exposes only the name and equality by handle. Unity's Scene also has buildIndex,
	/// isLoaded, path and the == and != operators, so code here must compare scenes with Equals.
	/// </summary>
	public struct Scene : IEquatable<Scene>
	{
		internal int handle;
		internal Scene(int h) { handle = h; }
		SceneManager.Info I { get { return SceneManager.Get(handle); } }
		public string name { get { return I?.name; } }
		public bool Equals(Scene o) { return handle == o.handle; }
		public override bool Equals(object o) { return o is Scene s && s.handle == handle; }
		public override int GetHashCode() { return handle; }
	}

	public static class SceneManager
	{
		internal sealed class Info { internal string name; internal int buildIndex; }
		internal static readonly Dictionary<int, Info> scenes = new Dictionary<int, Info>();
		internal const int ddolHandle = -1;
		static int nextHandle = 1;
		internal static int activeHandle, loadingHandle;
		internal static readonly List<(string name, LoadSceneMode mode, AsyncOperation op)> pending = new List<(string, LoadSceneMode, AsyncOperation)>();

		internal static Info Get(int h)
		{
			if (h == ddolHandle && !scenes.ContainsKey(h)) scenes[h] = new Info { name = "DontDestroyOnLoad", buildIndex = -1 };
			return scenes.TryGetValue(h, out var i) ? i : null;
		}
		// The scene new objects belong to: the one being built, else the active one.
		internal static int CurrentHandle { get { return loadingHandle != 0 ? loadingHandle : activeHandle; } }
		internal static int NewScene(string name)
		{
			int h = nextHandle++;
			scenes[h] = new Info { name = name, buildIndex = EngineHost.sceneOrder.IndexOf(name) };
			return h;
		}

		public static Scene GetActiveScene() { return new Scene(activeHandle); }
		public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }
		public static void LoadScene(string sceneName, LoadSceneMode mode) { Queue(sceneName, mode, null); }
		public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(sceneName, LoadSceneMode.Single); }
		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
		{
			var op = new AsyncOperation();
			return Queue(sceneName, mode, op) ? op : null;
		}

		static bool Queue(string name, LoadSceneMode mode, AsyncOperation op)
		{
			if (name == null || !EngineHost.builders.ContainsKey(name))
			{
				Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
				return false;
			}
			pending.Add((name, mode, op));
			return true;
		}
	}
}
