// Stand-in for UnityEngine.Transform and RectTransform (hierarchy and TRS pose; UI rects for the HUD and minimap).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum Space { World = 0, Self = 1 }

	public class Transform : Component, IEnumerable
	{
		internal Transform _parent;
		internal readonly List<Transform> _children = new List<Transform>();
		internal Vector3 _lp, _ls = Vector3.one;
		internal Quaternion _lr = Quaternion.identity;

		internal Transform() { }

		// ---- local and world pose ----
		public Vector3 localPosition { get { return _lp; } set { _lp = value; } }
		public Quaternion localRotation { get { return _lr; } set { _lr = value; } }
		public Vector3 localScale { get { return _ls; } set { _ls = value; } }
		public Vector3 position
		{
			get { return _parent == null ? _lp : _parent.TransformPoint(_lp); }
			set { _lp = _parent == null ? value : _parent.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return _parent == null ? _lr : _parent.rotation * _lr; }
			set { _lr = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 lossyScale { get { return _parent == null ? _ls : Vector3.Scale(_parent.lossyScale, _ls); } }

		public Vector3 forward
		{
			get { return rotation * Vector3.forward; }
			set { if (value.sqrMagnitude < 1e-12f) Debug.Log("Look rotation viewing vector is zero"); else rotation = Quaternion.LookRotation(value); }
		}
		public Vector3 up { get { return rotation * Vector3.up; } set { rotation = Quaternion.FromToRotation(Vector3.up, value); } }

		static Vector3 Div(Vector3 v, Vector3 s) { return new Vector3(s.x == 0 ? 0 : v.x / s.x, s.y == 0 ? 0 : v.y / s.y, s.z == 0 ? 0 : v.z / s.z); }
		public Vector3 TransformPoint(Vector3 p)
		{
			var v = _lp + _lr * Vector3.Scale(_ls, p);
			return _parent == null ? v : _parent.TransformPoint(v);
		}
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			var v = _parent == null ? p : _parent.InverseTransformPoint(p);
			return Div(Quaternion.Inverse(_lr) * (v - _lp), _ls);
		}
		public Vector3 TransformDirection(Vector3 d) { return rotation * d; }
		public void Translate(Vector3 translation, Space relativeTo) { position += relativeTo == Space.World ? translation : TransformDirection(translation); }
		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z), Space.Self); }
		public void Rotate(Vector3 eulers, Space relativeTo = Space.Self)
		{
			var q = Quaternion.Euler(eulers);
			if (relativeTo == Space.Self) _lr = _lr * q; else rotation = q * rotation;
		}
		public void Rotate(float x, float y, float z, Space relativeTo = Space.Self) { Rotate(new Vector3(x, y, z), relativeTo); }
		public void LookAt(Transform target) { if (target != null) LookAt(target.position, Vector3.up); }
		public void LookAt(Vector3 worldPosition) { LookAt(worldPosition, Vector3.up); }
		public void LookAt(Vector3 worldPosition, Vector3 worldUp)
		{
			var d = worldPosition - position;
			if (d.sqrMagnitude > 1e-12f) rotation = Quaternion.LookRotation(d, worldUp);
		}

		// ---- hierarchy ----
		public Transform parent { get { return _parent; } set { SetParent(value, true); } }
		public void SetParent(Transform p) { SetParent(p, true); }
		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (ReferenceEquals(p, _parent)) return;
			for (var t = p; t != null; t = t._parent) if (ReferenceEquals(t, this)) return;
			var go = _go;
			var was = EngineHost.ActiveSubtree(go);
			Vector3 wp = position, ws = lossyScale; Quaternion wr = rotation;
			_parent?._children.Remove(this);
			_parent = p;
			p?._children.Add(this);
			if (worldPositionStays)
			{
				position = wp; rotation = wr;
				_ls = p == null ? ws : Div(ws, p.lossyScale);
			}
			if (p != null && !go._ddol) go.SetSceneRecursive(p._go._scene);
			if (was.Count > 0 && !go.activeInHierarchy) EngineHost.Sleep(was);
			else if (was.Count == 0 && go.activeInHierarchy) EngineHost.WakeTree(go);
		}
		public Transform root { get { var t = this; while (t._parent != null) t = t._parent; return t; } }
		/// <summary>
		/// Enumerates a copy of the children, so reparenting inside a foreach still visits every
		/// original child, whereas Unity's enumerator reads the live child list by index and can
		/// skip some.
		/// </summary>
		public IEnumerator GetEnumerator() { return _children.ToArray().GetEnumerator(); }
	}

	public sealed class RectTransform : Transform
	{
		public Vector2 anchorMin = new Vector2(0.5f, 0.5f), anchorMax = new Vector2(0.5f, 0.5f), pivot = new Vector2(0.5f, 0.5f), sizeDelta = new Vector2(100f, 100f);

		internal RectTransform() { }

		Rect ParentRect { get { return _parent is RectTransform p ? p.rect : new Rect(0, 0, 0, 0); } }
		Vector2 AnchorRef
		{
			get
			{
				var pr = ParentRect;
				return new Vector2(pr.x + (anchorMin.x + (anchorMax.x - anchorMin.x) * pivot.x) * pr.width,
					pr.y + (anchorMin.y + (anchorMax.y - anchorMin.y) * pivot.y) * pr.height);
			}
		}
		public Vector2 anchoredPosition
		{
			get { var a = AnchorRef; return new Vector2(_lp.x - a.x, _lp.y - a.y); }
			set { var a = AnchorRef; _lp = new Vector3(a.x + value.x, a.y + value.y, _lp.z); }
		}
		public Rect rect
		{
			get
			{
				var pr = ParentRect;
				float w = sizeDelta.x + (anchorMax.x - anchorMin.x) * pr.width, h = sizeDelta.y + (anchorMax.y - anchorMin.y) * pr.height;
				return new Rect(-pivot.x * w, -pivot.y * h, w, h);
			}
		}
		// Order: bottom-left, top-left, top-right, bottom-right (as Unity).
		public void GetLocalCorners(Vector3[] corners)
		{
			if (corners == null || corners.Length < 4) { Debug.LogError("Calling GetLocalCorners with an array that is null or has less than 4 elements."); return; }
			var r = rect;
			corners[0] = new Vector3(r.xMin, r.yMin, 0f);
			corners[1] = new Vector3(r.xMin, r.yMax, 0f);
			corners[2] = new Vector3(r.xMax, r.yMax, 0f);
			corners[3] = new Vector3(r.xMax, r.yMin, 0f);
		}
	}
}
