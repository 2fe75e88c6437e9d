// Stand-in for UnityEngine.Component, Behaviour and MonoBehaviour (base of every script; coroutines, messages).
using System.Collections;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject _go;
		internal bool _awoken, _started, _onEnabled;

		public GameObject gameObject { get { return _go; } }
		public Transform transform { get { return _go?._transform; } }
		public string tag { get { return _go.tag; } set { _go.tag = value; } }
		internal override string GetName() { return _go != null ? _go._name : _name; }
		internal override void SetName(string v) { if (_go != null) _go.SetName(v); else _name = v ?? ""; }

		public T GetComponent<T>() { return _go.GetComponent<T>(); }
		public T[] GetComponents<T>() { return _go.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return _go.GetComponentInChildren<T>(false); }
		public T GetComponentInParent<T>() { return _go.GetComponentInParent<T>(false); }
	}

	public class Behaviour : Component
	{
		internal bool _enabled = true;
		public bool enabled
		{
			get { return _enabled; }
			set
			{
				if (_enabled == value) return;
				_enabled = value;
				EngineHost.EnabledChanged(this);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine) { return Coroutines.Start(this, routine, null); }
		public void StopCoroutine(Coroutine routine) { Coroutines.Stop(this, c => ReferenceEquals(c, routine)); }
		public void StopAllCoroutines() { Coroutines.Stop(this, c => true); }
	}
}
