// Stand-in for UnityEngine.GameObject (components, activation, tags/layers, SendMessage, Find; used everywhere).
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

	public sealed class GameObject : Object
	{
		internal readonly List<Component> _comps = new List<Component>();
		internal Transform _transform;
		internal bool _activeSelf = true, _ddol, _prefab;
		internal int _scene;
		string _tag = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, false) { }
		public GameObject(string name, params Type[] components) : this(name, components != null && Array.IndexOf(components, typeof(RectTransform)) >= 0)
		{
			if (components != null) foreach (var t in components) if (t != typeof(RectTransform) && t != typeof(Transform)) AddComponent(t);
		}
		internal GameObject(string name, bool rect)
		{
			_name = name ?? "";
			_scene = SceneManager.CurrentHandle;
			EngineHost.objects.Add(this);
			Attach(rect ? new RectTransform() : new Transform());
		}

		internal void Attach(Component c)
		{
			c._go = this;
			if (c is Transform t) _transform = t;
			_comps.Add(c);
			EngineHost.comps.Add(c);
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return _transform; } }
		public bool activeSelf { get { return _activeSelf; } }
		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = _transform; t != null; t = t._parent)
				{
					var g = t._go;
					if (!g._activeSelf || g._prefab) return false;
				}
				return true;
			}
		}
		/// <summary>
		/// Any int is stored as the layer here, while Unity accepts only layers 0 to 31 and logs an
		/// error for any other value.
		/// </summary>
		public int layer { get; set; }
		/// <summary>
		/// Any non-empty string becomes the tag here, and null or empty gives "Untagged"; Unity
		/// throws when the tag is not defined in its tag manager.
		/// </summary>
		public string tag { get { return _tag; } set { _tag = string.IsNullOrEmpty(value) ? "Untagged" : value; } }
		public bool CompareTag(string tag) { return _tag == tag; }
		internal bool IsPrefabPart { get { return _transform.root._go._prefab; } }

		internal List<GameObject> Subtree(List<GameObject> into = null)
		{
			into = into ?? new List<GameObject>();
			into.Add(this);
			foreach (var c in _transform._children) c._go.Subtree(into);
			return into;
		}

		internal void SetSceneRecursive(int h)
		{
			_scene = h;
			foreach (var c in _transform._children) c._go.SetSceneRecursive(h);
		}

		public void SetActive(bool value)
		{
			if (_activeSelf == value) return;
			if (value) { _activeSelf = true; EngineHost.WakeTree(this); }
			else
			{
				var was = EngineHost.ActiveSubtree(this);
				_activeSelf = false;
				EngineHost.Sleep(was);
			}
		}

		// ---- components ----
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		/// <summary>
		/// Unlike Unity, there is no DisallowMultipleComponent check, so a second instance of a
		/// type marked that way is still added.
		/// </summary>
		public Component AddComponent(Type type)
		{
			if (_destroyed || type == null) return null;
			if (type == typeof(Transform)) return _transform;
			if (type == typeof(RectTransform)) return UpgradeToRect();
			if (type.IsAbstract || type.IsInterface || !typeof(Component).IsAssignableFrom(type))
			{
				Debug.LogError("AddComponent asking for invalid type " + type.Name);
				return null;
			}
			foreach (var a in type.GetCustomAttributes(true))
				if (a.GetType().Name == "RequireComponent")
					foreach (var f in a.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
						if (f.FieldType == typeof(Type) && f.GetValue(a) is Type rt && rt != type && GetComponent(rt) is null && !rt.IsAbstract)
							AddComponent(rt);
			Component c;
			try { c = (Component)Activator.CreateInstance(type, true); }
			catch (TargetInvocationException e) { Msg.Report(e.InnerException, type.Name + ".ctor"); return null; }
			Attach(c);
			Cloner.ApplyDefaults(c, 0);
			if (activeInHierarchy) EngineHost.WakeComponent(c);
			return c;
		}

		RectTransform UpgradeToRect()
		{
			var old = _transform;
			if (old is RectTransform r0) return r0;
			var r = new RectTransform();
			r._go = this;
			r._lp = old._lp; r._lr = old._lr; r._ls = old._ls;
			r._parent = old._parent;
			if (old._parent != null) old._parent._children[old._parent._children.IndexOf(old)] = r;
			r._children.AddRange(old._children);
			foreach (var c in r._children) c._parent = r;
			old._children.Clear(); old._parent = null;
			_comps[_comps.IndexOf(old)] = r;
			_transform = r;
			old._destroyed = true;
			EngineHost.comps.Add(r);
			return r;
		}

		public T GetComponent<T>()
		{
			foreach (var c in _comps) if (c is T t) return t;
			return default(T);
		}
		public Component GetComponent(Type type)
		{
			foreach (var c in _comps) if (type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T[] GetComponents<T>()
		{
			var l = new List<T>();
			GetComponents(l);
			return l.ToArray();
		}
		public void GetComponents<T>(List<T> results)
		{
			results.Clear();
			foreach (var c in _comps) if (c is T t) results.Add(t);
		}

		internal void Collect<T>(List<T> into, Type type, bool includeInactive, bool firstOnly)
		{
			if (!includeInactive && !activeInHierarchy) return;
			foreach (var c in _comps)
				if (c is T t && (type == null || type.IsInstanceOfType(c))) { into.Add(t); if (firstOnly) return; }
			foreach (var ch in _transform._children.ToArray())
			{
				if (firstOnly && into.Count > 0) return;
				ch._go.Collect(into, type, includeInactive, firstOnly);
			}
		}
		public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
		public T GetComponentInChildren<T>(bool includeInactive)
		{
			var l = new List<T>();
			Collect(l, null, includeInactive, true);
			return l.Count > 0 ? l[0] : default(T);
		}
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			var l = new List<T>();
			Collect(l, null, includeInactive, false);
			return l.ToArray();
		}
		public T GetComponentInParent<T>(bool includeInactive)
		{
			for (Transform t = _transform; t != null; t = t._parent)
				if (includeInactive || t._go.activeInHierarchy)
					foreach (var c in t._go._comps) if (c is T r) return r;
			return default(T);
		}

		// ---- messages ----
		public void SendMessage(string methodName) { Msg.Send(this, methodName, null, SendMessageOptions.RequireReceiver, 0); }
		/// <summary>
		/// A tag that is not defined just finds nothing and gives null in this stub, unlike Unity,
		/// which throws for an undefined tag.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag)
		{
			foreach (var go in EngineHost.objects.ToArray())
				if (!go._destroyed && go._tag == tag && go.activeInHierarchy) return go;
			return null;
		}
	}
}
