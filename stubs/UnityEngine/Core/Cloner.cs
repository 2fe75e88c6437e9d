// Stand-in for Unity's serialization as Instantiate and AddComponent see it: deep copies with reference remapping, and field defaults.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	internal static class Cloner
	{
		sealed class FInfo { internal FieldInfo f; internal bool ser, stub; }
		const BindingFlags F = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly Assembly stubs = typeof(Object).Assembly;
		static readonly HashSet<Type> core = new HashSet<Type> { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(Transform), typeof(GameObject), typeof(ScriptableObject) };
		static readonly Dictionary<Type, FInfo[]> fcache = new Dictionary<Type, FInfo[]>();

		internal static object New(Type t)
		{
			try { return Activator.CreateInstance(t, true); }
			catch (MissingMethodException) { return RuntimeHelpers.GetUninitializedObject(t); }
			catch (TargetInvocationException e) { Msg.Report(e, t.Name + ".ctor"); return null; }
		}

		static bool Has(MemberInfo m, string attr)
		{
			foreach (var a in m.GetCustomAttributes(false)) if (a.GetType().Name == attr) return true;
			return false;
		}
		static bool IsList(Type t) { return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>); }
		static bool IsSys(Type t) { return t.Assembly == typeof(object).Assembly || (t.Namespace ?? "").StartsWith("System"); }
		// A [Serializable] class or struct of the game or the stand-ins (not a UnityEngine.Object).
		static bool Plain(Type t) { return (t.IsDefined(typeof(SerializableAttribute), false) || IsEvent(t)) && !IsSys(t) && !typeof(Object).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t); }
		static bool IsEvent(Type t) { for (var k = t; k != null; k = k.BaseType) if (k.Name == "UnityEventBase") return true; return false; }
		static bool SerType(Type t, bool elem)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsArray) return !elem && t.GetArrayRank() == 1 && SerType(t.GetElementType(), true);
			if (IsList(t)) return !elem && SerType(t.GetGenericArguments()[0], true);
			if (t.IsInterface || t.IsAbstract || t.IsGenericTypeDefinition) return false;
			return t.IsValueType ? t.Namespace == "UnityEngine" || Plain(t) : Plain(t);
		}

		static FInfo[] Fields(Type t)
		{
			if (fcache.TryGetValue(t, out var r)) return r;
			var l = new List<FInfo>();
			for (var k = t; k != null && k != typeof(object); k = k.BaseType)
			{
				if (core.Contains(k)) continue;
				foreach (var f in k.GetFields(F))
				{
					if (f.IsStatic || f.IsLiteral) continue;
					bool ns = f.IsDefined(typeof(NonSerializedAttribute), false);
					bool ser = !f.IsInitOnly && !ns && (f.IsPublic || Has(f, "SerializeField") || Has(f, "SerializeReference")) && SerType(f.FieldType, false);
					l.Add(new FInfo { f = f, ser = ser, stub = k.Assembly == stubs && !ns });
				}
			}
			return fcache[t] = l.ToArray();
		}

		// Unity's defaults for a new component or ScriptableObject: serialized strings "", arrays and lists empty, [Serializable] fields instantiated.
		internal static void ApplyDefaults(object o, int depth)
		{
			foreach (var fi in Fields(o.GetType()))
			{
				if (!fi.ser) continue;
				var t = fi.f.FieldType;
				var v = fi.f.GetValue(o);
				// Nested [Serializable] objects are created only two levels deep here, while
				// Unity's serializer fills them in down to its depth limit of 10.
				if (v == null)
				{
					if (t == typeof(string)) v = "";
					else if (t.IsArray) v = Array.CreateInstance(t.GetElementType(), 0);
					else if (IsList(t)) v = Activator.CreateInstance(t);
					else if (!t.IsValueType && Plain(t) && depth < 2 && (v = New(t)) != null) ApplyDefaults(v, depth + 1);
					if (v != null) fi.f.SetValue(o, v);
				}
				else if (!t.IsValueType && depth < 2 && Plain(v.GetType())) ApplyDefaults(v, depth + 1);
			}
		}

		// ---- Instantiate ----
		internal static Object Instantiate(Object original, Transform parent, bool world, Vector3? pos, Quaternion? rot)
		{
			if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject src = original as GameObject ?? (original as Component)?._go;
			if (src == null)
			{
				Object copy;
				if (original is ScriptableObject so)
				{
					copy = (Object)New(so.GetType());
					CopyInto(so, copy, map);
				}
				else
				{
					// Assets other than ScriptableObjects are shallow copies here, so every
					// reference-type field is shared with the original; Unity duplicates the
					// asset's own data.
					copy = (Object)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);
					copy.FreshId(); copy._destroyed = false;
				}
				copy._name = original.name + "(Clone)";
				EngineHost.assets.Add(copy);
				if (copy is ScriptableObject s2) ScriptableObject.Wake(s2);
				return copy;
			}

			var tree = src.Subtree();
			var pairs = new List<(Component from, Component to)>();
			foreach (var g in tree)
			{
				var n = new GameObject(g._name, g._transform is RectTransform);
				n._activeSelf = g._activeSelf; n.tag = g.tag; n.layer = g.layer;
				map[g] = n; map[g._transform] = n._transform;
				var t = n._transform;
				t._lp = g._transform._lp; t._lr = g._transform._lr; t._ls = g._transform._ls;
				if (!ReferenceEquals(g, src))
				{
					t._parent = (Transform)map[g._transform._parent];
					t._parent._children.Add(t);
				}
				pairs.Add((g._transform, t));
				foreach (var c in g._comps)
				{
					if (c is Transform) continue;
					var nc = (Component)New(c.GetType());
					if (nc == null) continue;
					if (nc is Behaviour b) b._enabled = ((Behaviour)c)._enabled;
					n.Attach(nc);
					map[c] = nc;
					pairs.Add((c, nc));
				}
			}
			foreach (var p in pairs) CopyInto(p.from, p.to, map);

			var root = (GameObject)map[src];
			var rt = root._transform;
			root._name = src._name + "(Clone)";
			if (parent != null) { rt._parent = parent; parent._children.Add(rt); root.SetSceneRecursive(parent._go._scene); }
			if (pos.HasValue) { rt.position = pos.Value; rt.rotation = rot.Value; }
			else if (parent == null || world) { rt.position = src._transform.position; rt.rotation = src._transform.rotation; }
			if (root.activeInHierarchy) EngineHost.WakeTree(root);
			return (Object)map[original];
		}

		static void CopyInto(object from, object to, Dictionary<object, object> map)
		{
			foreach (var fi in Fields(from.GetType()))
				if (fi.ser || fi.stub) fi.f.SetValue(to, Copy(fi.f.GetValue(from), map));
		}

		// A serialized value as a clone sees it: references into the copied tree remapped, containers and [Serializable] objects copied.
		static object Copy(object v, Dictionary<object, object> map)
		{
			// A null [Serializable] class field stays null in the clone here, while Unity gives
			// such a field a new instance.
			if (v == null || v is string) return v;
			if (v is Object o) return map.TryGetValue(o, out var n) ? n : o;
			if (v is Delegate d) return Remap(d, map);
			var t = v.GetType();
			if (t.IsPrimitive || t.IsEnum || (t.IsValueType && (t.Namespace == "UnityEngine" || IsSys(t)))) return v;
			if (map.TryGetValue(v, out var done)) return done;
			if (v is Array a)
			{
				var na = Array.CreateInstance(t.GetElementType(), a.Length);
				map[v] = na;
				for (int i = 0; i < a.Length; i++) na.SetValue(Copy(a.GetValue(i), map), i);
				return na;
			}
			if (IsList(t) || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Dictionary<,>)))
			{
				var nl = Activator.CreateInstance(t);
				map[v] = nl;
				if (nl is IList l) foreach (var x in (IList)v) l.Add(Copy(x, map));
				else foreach (DictionaryEntry e in (IDictionary)v) ((IDictionary)nl)[Copy(e.Key, map)] = Copy(e.Value, map);
				return nl;
			}
			if (Plain(t))
			{
				var nv = t.IsValueType ? v : New(t);
				if (nv == null) return v;
				// The map makes two fields that share one [Serializable] object share one copy
				// here; Unity serializes such objects inline, so without [SerializeReference] each
				// field gets its own copy.
				if (!t.IsValueType) map[v] = nv;
				CopyInto(v, nv, map);
				return nv;
			}
			return v;
		}

		// Listeners whose target is in the copied tree now call the copy (lambda closures too, when they captured such a reference).
		static Delegate Remap(Delegate d, Dictionary<object, object> map)
		{
			// Unity keeps only persistent listeners on a clone and drops those added at run time;
			// delegates reached here are kept and pointed at the copy instead.
			Delegate r = null;
			foreach (var inv in d.GetInvocationList())
			{
				object tg = inv.Target, nt = tg;
				if (tg is Object o) { if (map.TryGetValue(o, out var m)) nt = m; }
				else if (tg != null && tg.GetType().IsDefined(typeof(CompilerGeneratedAttribute), false))
				{
					var c = RuntimeHelpers.GetUninitializedObject(tg.GetType());
					bool changed = false;
					foreach (var f in tg.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					{
						var v = f.GetValue(tg);
						var nv = v is Object ov && map.TryGetValue(ov, out var mv) ? mv : v;
						changed |= !ReferenceEquals(v, nv);
						f.SetValue(c, nv);
					}
					if (changed) nt = c;
				}
				r = Delegate.Combine(r, ReferenceEquals(nt, tg) ? inv : Delegate.CreateDelegate(d.GetType(), nt, inv.Method));
			}
			return r;
		}
	}
}
