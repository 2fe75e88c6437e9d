// Stand-in for UnityEngine.Object (identity, Unity's fake null, Destroy, Instantiate, Find*; base of every engine object).
using System;

namespace UnityEngine
{
	public class Object
	{
		static int nextId;
		internal int _id = ++nextId;
		internal bool _destroyed;
		internal void FreshId() { _id = ++nextId; }
		internal string _name = "";

		public string name { get { return GetName(); } set { SetName(value); } }
		internal virtual string GetName() { return _name; }
		internal virtual void SetName(string v) { _name = v ?? ""; }
		public override int GetHashCode() { return _id; }
		public override bool Equals(object other)
		{
			if (other is null) return _destroyed;
			return ReferenceEquals(this, other) || (other is Object o && o._destroyed && _destroyed);
		}
		public override string ToString() { return _destroyed ? "null" : name + " (" + GetType().FullName + ")"; }

		static bool Dead(Object o) { return o is null || o._destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			bool an = Dead(a), bn = Dead(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !Dead(o); }

		// ---- destruction ----
		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t)
		{
			if (Dead(obj)) return;
			EngineHost.ScheduleDestroy(obj, t);
		}
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (Dead(go)) return;
			// Unity warns and ignores a child object passed to DontDestroyOnLoad; this stub
			// silently moves up to the root and marks the whole hierarchy instead.
			go = go.transform.root.gameObject;
			go._ddol = true;
			go.SetSceneRecursive(SceneManagement.SceneManager.ddolHandle);
		}

		// ---- instantiation ----
		public static Object Instantiate(Object original) { return Cloner.Instantiate(original, null, false, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Cloner.Instantiate(original, null, true, position, rotation); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Instantiate((Object)original, position, rotation); }

		// ---- finding ----
		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T), false); }
		public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType<T>(false); }
		public static T[] FindObjectsOfType<T>(bool includeInactive) where T : Object
		{
			var l = EngineHost.FindAll(typeof(T), includeInactive, false, false);
			var a = new T[l.Count];
			for (int i = 0; i < a.Length; i++) a[i] = (T)l[i];
			return a;
		}
		public static Object FindObjectOfType(Type type, bool includeInactive)
		{
			var l = EngineHost.FindAll(type, includeInactive, false, true);
			return l.Count > 0 ? l[0] : null;
		}
	}
}
