// Stand-in for Unity's message dispatch (lifecycle messages, SendMessage/BroadcastMessage): methods found by name, private too, most-derived wins.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace UnityEngine
{
	internal static class Msg
	{
		static readonly Dictionary<(Type, string, int), MethodInfo> cache = new Dictionary<(Type, string, int), MethodInfo>();
		const BindingFlags F = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		// The most-derived method of that name taking at most maxParams parameters (a zero-parameter one preferred in the same class).
		internal static MethodInfo Find(Type t, string name, int maxParams)
		{
			var key = (t, name, maxParams);
			if (cache.TryGetValue(key, out var m)) return m;
			for (Type k = t; k != null && m == null && k != typeof(Object); k = k.BaseType)
				foreach (var mi in k.GetMethods(F))
				{
					if (mi.Name != name || mi.ContainsGenericParameters) continue;
					int n = mi.GetParameters().Length;
					if (n <= maxParams && (m == null || n < m.GetParameters().Length)) m = mi;
				}
			cache[key] = m;
			return m;
		}

		internal static void Report(Exception e, string where)
		{
			while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
			// Unity logs such exceptions with their stack trace in its own log; this stub only
			// prints the exception type, message and place to standard output.
			Console.WriteLine("Exception: " + e.GetType().Name + ": " + e.Message + " (in " + where + ")");
		}

		internal static object Invoke(object target, MethodInfo m, object[] args)
		{
			try { return m.Invoke(target, args); }
			catch (Exception e) { Report(e, target.GetType().Name + "." + m.Name); return null; }
		}

		// Calls a lifecycle message if the object's class declares it.
		internal static object Call(object target, string name)
		{
			var m = Find(target.GetType(), name, 0);
			return m == null ? null : Invoke(target, m, null);
		}

		internal static object Convert(ParameterInfo p, object arg)
		{
			Type t = p.ParameterType;
			if (arg == null) return p.HasDefaultValue ? p.DefaultValue : t.IsValueType ? Activator.CreateInstance(t) : null;
			if (t.IsInstanceOfType(arg)) return arg;
			try
			{
				if (t.IsEnum) return Enum.ToObject(t, arg);
				if (t == typeof(string)) return System.Convert.ToString(arg, CultureInfo.InvariantCulture);
				if (arg is IConvertible) return System.Convert.ChangeType(arg, t, CultureInfo.InvariantCulture);
			}
			catch (Exception) { }
			return arg;
		}

		// SendMessage (scope 0), BroadcastMessage (1: whole subtree), SendMessageUpwards (2: self and parents). Returns the receivers count.
		internal static int Send(GameObject go, string name, object value, SendMessageOptions options, int scope)
		{
			var targets = scope == 1 ? go.Subtree() : new List<GameObject>();
			if (scope != 1) for (Transform t = go._transform; t != null; t = t._parent) { targets.Add(t._go); if (scope == 0) break; }
			int count = 0;
			foreach (var g in targets)
			{
				if (g._destroyed || !g.activeInHierarchy) continue;
				foreach (var c in g._comps.ToArray())
				{
					if (c._destroyed) continue;
					var m = Find(c.GetType(), name, 1);
					if (m == null) continue;
					count++;
					var ps = m.GetParameters();
					Invoke(c, m, ps.Length == 1 ? new[] { Convert(ps[0], value) } : null);
				}
			}
			if (count == 0 && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + name + " has no receiver!");
			return count;
		}
	}
}
