// Stand-in for Unity's player loop (the host's entry points: scenes, frames, quit) and the lifecycle bookkeeping behind it.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class EngineHost
	{
		public const float FrameTime = 0.02f;

		internal static readonly List<GameObject> objects = new List<GameObject>();   // every GameObject made, in creation order
		internal static readonly List<Component> comps = new List<Component>();       // every component, in creation order
		internal static readonly List<Object> assets = new List<Object>();            // ScriptableObjects and registered assets
		internal static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		internal static readonly List<string> sceneOrder = new List<string>();
		static readonly List<(Object obj, double due)> destroys = new List<(Object, double)>();
		static int building;
		static bool dirty, quit;

		// ---- host API ----
		public static void RegisterScene(string name, Action build)
		{
			if (!builders.ContainsKey(name)) sceneOrder.Add(name);
			builders[name] = build;
		}

		public static void LoadFirstScene(string name)
		{
			if (!builders.ContainsKey(name)) { Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded."); return; }
			Load(name, LoadSceneMode.Single, null);
		}

		public static void Frame()
		{
			Time.Advance();
			RunStarts();
			// Here exactly one fixed step runs each frame while timeScale is above zero, whatever
			// the frame's length. Unity runs as many fixed steps as elapsed time calls for,
			// possibly none.
			if (Time.timeScale > 0f)
			{
				Time._inFixed = true;
				Time._fixed += Time.fixedDeltaTime * Time.timeScale;
				Broadcast("FixedUpdate");
				Hook(() => Physics.Simulate(), "Physics.Simulate");
				Coroutines.Run(3);
				Time._inFixed = false;
			}
			Broadcast("Update");
			Coroutines.Run(0);
			Hook(() => Animator.Tick(Time.deltaTime), "Animator.Tick");
			Broadcast("LateUpdate");
			Coroutines.Run(2);
			ProcessDestroys();
			ProcessSceneLoads();
			Hook(() => Input.EndFrame(), "Input.EndFrame");
		}

		public static void Run(float seconds)
		{
			int n = (int)Math.Ceiling(seconds / FrameTime - 1e-3);
			for (int i = 0; i < n; i++) Frame();
		}

		// OnApplicationQuit to every component of the active objects, then Unity's teardown (OnDisable, OnDestroy).
		public static void Quit()
		{
			if (quit) return;
			quit = true;
			foreach (var c in comps.ToArray())
				if (Alive(c) && c._awoken && c._go.activeInHierarchy) Msg.Call(c, "OnApplicationQuit");
			foreach (var go in objects.ToArray())
				if (!go._destroyed && go._transform._parent == null && !go._prefab) DestroyNow(go);
			Cleanup();
		}

		// Makes go a prefab asset: never active or found itself, kept across scene loads; Instantiate gives an active clone.
		public static GameObject MakePrefab(GameObject go)
		{
			if (go == null || go._prefab) return go;
			if (go._transform._parent != null) go._transform.SetParent(null, false);
			var was = ActiveSubtree(go);
			go._prefab = true;
			go._activeSelf = true;
			Sleep(was);
			return go;
		}

		// ---- lifecycle ----
		static bool Alive(Component c) { return !c._destroyed && c._go != null && !c._go._destroyed; }
		internal static bool IsEnabled(Component c) { return !(c is Behaviour b) || b._enabled; }

		static void Hook(Action a, string where)
		{
			try { a(); } catch (Exception e) { Msg.Report(e, where); }
		}

		static void Broadcast(string message)
		{
			foreach (var c in comps.ToArray())
			{
				if (c is Transform || !c._started || !Alive(c) || !IsEnabled(c) || !c._go.activeInHierarchy) continue;
				var m = Msg.Find(c.GetType(), message, 0);
				if (m != null) Msg.Invoke(c, m, null);
			}
		}

		static void RunStarts()
		{
			foreach (var c in comps.ToArray())
			{
				if (c._started || !c._awoken || !Alive(c) || !IsEnabled(c) || !c._go.activeInHierarchy) continue;
				c._started = true;
				if (Msg.Call(c, "Start") is IEnumerator e && c is MonoBehaviour mb) Coroutines.Start(mb, e, "Start");
			}
		}

		internal static void WakeComponent(Component c)
		{
			if (building > 0 || !Alive(c)) return;
			if (!c._awoken) { c._awoken = true; Msg.Call(c, "Awake"); }
			if (Alive(c) && !c._onEnabled && IsEnabled(c) && c._go.activeInHierarchy) { c._onEnabled = true; Msg.Call(c, "OnEnable"); }
		}

		static void WakeObject(GameObject go)
		{
			foreach (var c in go._comps.ToArray())
			{
				if (go._destroyed || !go.activeInHierarchy) return;
				WakeComponent(c);
			}
		}

		internal static void WakeTree(GameObject root)
		{
			if (building > 0) return;
			foreach (var go in root.Subtree())
				if (!go._destroyed && go.activeInHierarchy) WakeObject(go);
		}

		static void WakeAll()
		{
			foreach (var go in objects.ToArray())
				if (!go._destroyed && go.activeInHierarchy) WakeObject(go);
		}

		internal static List<GameObject> ActiveSubtree(GameObject go) { return go.Subtree().FindAll(g => g.activeInHierarchy); }

		// OnDisable for the enabled components of objects that just left the active hierarchy; their coroutines stop.
		internal static void Sleep(List<GameObject> was)
		{
			foreach (var g in was)
				foreach (var c in g._comps.ToArray())
				{
					if (c._onEnabled) { c._onEnabled = false; Msg.Call(c, "OnDisable"); }
					if (c is MonoBehaviour mb) mb.StopAllCoroutines();
				}
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if (building > 0 || !b._awoken || !Alive(b) || !b._go.activeInHierarchy) return;
			if (b._enabled && !b._onEnabled) { b._onEnabled = true; Msg.Call(b, "OnEnable"); }
			else if (!b._enabled && b._onEnabled) { b._onEnabled = false; Msg.Call(b, "OnDisable"); }
		}

		// ---- destruction ----
		internal static void ScheduleDestroy(Object obj, float t)
		{
			var go = obj as GameObject ?? (obj as Component)?._go;
			if (go != null && go.IsPrefabPart) { Debug.LogError("Destroying assets is not permitted to avoid data loss."); return; }
			destroys.Add((obj, Time._t + Math.Max(0f, t)));
		}

		static void Kill(Component c)
		{
			c._destroyed = true;
			if (c is MonoBehaviour mb) { mb.StopAllCoroutines(); }
		}

		internal static void DestroyNow(Object o)
		{
			if (o is null || o._destroyed) return;
			dirty = true;
			switch (o)
			{
				case GameObject go:
					var tree = go.Subtree();
					Sleep(tree.FindAll(g => g.activeInHierarchy));
					foreach (var g in tree)
					{
						foreach (var c in g._comps.ToArray())
						{
							if (c._awoken && !c._destroyed) Msg.Call(c, "OnDestroy");
							Kill(c);
						}
						g._destroyed = true;
					}
					go._transform._parent?._children.Remove(go._transform);
					break;
				case Transform t:
					Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
					break;
				case Component c:
					if (c._onEnabled) { c._onEnabled = false; Msg.Call(c, "OnDisable"); }
					if (c._awoken && !c._destroyed) Msg.Call(c, "OnDestroy");
					Kill(c);
					c._go?._comps.Remove(c);
					break;
				case ScriptableObject so:
					Msg.Call(so, "OnDisable"); Msg.Call(so, "OnDestroy");
					so._destroyed = true;
					break;
				default:
					o._destroyed = true;
					break;
			}
		}

		static void ProcessDestroys()
		{
			for (int guard = 0; guard < 100; guard++)
			{
				var due = destroys.FindAll(d => Time._t + 1e-6 >= d.due);
				if (due.Count == 0) break;
				destroys.RemoveAll(d => Time._t + 1e-6 >= d.due);
				foreach (var d in due) DestroyNow(d.obj);
			}
			Cleanup();
		}

		static void Cleanup()
		{
			if (!dirty) return;
			dirty = false;
			objects.RemoveAll(g => g._destroyed);
			comps.RemoveAll(c => c._destroyed);
			assets.RemoveAll(a => a._destroyed);
			destroys.RemoveAll(d => d.obj._destroyed);
		}

		// ---- scenes ----
		static void ProcessSceneLoads()
		{
			for (int guard = 0; guard < 10 && SceneManager.pending.Count > 0; guard++)
			{
				var p = SceneManager.pending[0];
				if (p.op != null && !p.op.allowSceneActivation) { p.op._progress = 0.9f; break; }
				SceneManager.pending.RemoveAt(0);
				Load(p.name, p.mode, p.op);
			}
		}

		static void Load(string name, LoadSceneMode mode, AsyncOperation op)
		{
			if (mode == LoadSceneMode.Single)
			{
				var roots = objects.FindAll(g => !g._destroyed && g._transform._parent == null && !g._ddol && !g._prefab);
				var all = new List<GameObject>();
				foreach (var r in roots) r.Subtree(all);
				Sleep(all.FindAll(g => g.activeInHierarchy));
				foreach (var r in roots) DestroyNow(r);
				Cleanup();
				Time._level = 0;
			}
			int h = SceneManager.NewScene(name);
			if (mode == LoadSceneMode.Single) SceneManager.activeHandle = h;
			building++;
			SceneManager.loadingHandle = h;
			try { builders[name](); }
			catch (Exception e) { Msg.Report(e, "scene builder " + name); }
			finally { building--; SceneManager.loadingHandle = 0; }
			WakeAll();
			Cleanup();
			op?.Finish();
		}

		// ---- finding ----
		// all: FindObjectsOfTypeAll (inactive objects, prefabs and assets too); else active objects only unless includeInactive.
		internal static List<Object> FindAll(Type type, bool includeInactive, bool all, bool firstOnly)
		{
			var r = new List<Object>();
			if (type.IsAssignableFrom(typeof(GameObject)))
				foreach (var g in objects)
					if (!g._destroyed && (all || (!g.IsPrefabPart && (includeInactive || g.activeInHierarchy)))) { r.Add(g); if (firstOnly) return r; }
			foreach (var c in comps)
				if (type.IsInstanceOfType(c) && Alive(c) && (all || (!c._go.IsPrefabPart && (includeInactive || c._go.activeInHierarchy)))) { r.Add(c); if (firstOnly) return r; }
			foreach (var a in assets)
				if (!a._destroyed && type.IsInstanceOfType(a)) { r.Add(a); if (firstOnly) return r; }
			return r;
		}
	}
}
