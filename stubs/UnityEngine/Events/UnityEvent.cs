// Stand-in for UnityEngine.Events (UnityAction, UnityEvent, UnityEvent<T..>: Inspector events, Button.onClick, Slider.onValueChanged).
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	// One Inspector entry: a listener delegate (a copied object's entry calls the copy: the engine's Instantiate remaps it),
	// or a target object and a method (or property setter) name, with an optional fixed argument.
	[Serializable]
	public class PersistentCall
	{
		public Object target;
		public string methodName;
		public object argument;
		public bool hasArgument;
		public Delegate call;

		// Unity skips an entry whose target object was destroyed.
		internal bool Dead => (object)target != null && target == null;

		internal void Invoke(object[] args)
		{
			if (Dead) return;
			MethodInfo m = Find(target.GetType(), hasArgument ? 1 : args.Length);
			if (m == null && !hasArgument) m = Find(target.GetType(), 0);
			if (m == null) { Debug.LogError("UnityEvent: no method " + methodName + " on " + target.GetType().Name); return; }
			var pars = m.GetParameters();
			object[] a = pars.Length == 0 ? new object[0] : hasArgument ? new[] { Convert(argument, pars[0].ParameterType) } : args;
			try { m.Invoke(target, a); }
			catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
		}

		MethodInfo Find(Type t, int n)
		{
			const BindingFlags F = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			for (; t != null; t = t.BaseType)
				foreach (var m in t.GetMethods(F))
					if ((m.Name == methodName || m.Name == "set_" + methodName) && m.GetParameters().Length == n) return m;
			return null;
		}

		static object Convert(object v, Type t)
		{
			if (v == null || t.IsInstanceOfType(v)) return v;
			if (t.IsEnum) return Enum.ToObject(t, v);
			return System.Convert.ChangeType(v, t, System.Globalization.CultureInfo.InvariantCulture);
		}
	}

	[Serializable]
	public abstract class UnityEventBase
	{
		List<PersistentCall> m_PersistentCalls = new List<PersistentCall>();
		[NonSerialized] List<Delegate> m_Calls = new List<Delegate>();

		List<PersistentCall> Persistent => m_PersistentCalls ?? (m_PersistentCalls = new List<PersistentCall>());
		List<Delegate> Calls => m_Calls ?? (m_Calls = new List<Delegate>());

		protected void AddCall(Delegate d) { if (d != null) Calls.Add(d); }
		protected void RemoveCall(Delegate d) { Calls.RemoveAll(x => x.Equals(d)); }

		protected void AddPersistentCall(Delegate d)
		{
			if (d == null) return;
			Persistent.Add(new PersistentCall { target = d.Target as Object, methodName = d.Method.Name, call = d });
		}

		// Host-side Inspector wiring: target.method(argument) (argument: the fixed value the Inspector gives; omit to pass the event's own arguments).
		public void AddPersistentListener(Object target, string methodName)
		{
			Persistent.Add(new PersistentCall { target = target, methodName = methodName });
		}

		public void AddPersistentListener(Object target, string methodName, object argument)
		{
			Persistent.Add(new PersistentCall { target = target, methodName = methodName, argument = argument, hasArgument = true });
		}

		// Inspector entries first, then runtime listeners, each in the order added; the lists are copied so listeners may change them.
		protected void Raise(object[] args, Action<Delegate> run)
		{
			foreach (var p in Persistent.ToArray()) if (p.call != null) { if (!p.Dead) run(p.call); } else p.Invoke(args);
			foreach (var d in Calls.ToArray()) run(d);
		}
	}

	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		static readonly object[] None = new object[0];
		public void AddListener(UnityAction call) { AddCall(call); }
		public void RemoveListener(UnityAction call) { RemoveCall(call); }
		public void AddPersistentListener(UnityAction call) { AddPersistentCall(call); }
		public void Invoke() { Raise(None, d => ((UnityAction)d)()); }
	}

	[Serializable]
	public class UnityEvent<T0> : UnityEventBase
	{
		public void AddListener(UnityAction<T0> call) { AddCall(call); }
		public void AddPersistentListener(UnityAction<T0> call) { AddPersistentCall(call); }
		public void Invoke(T0 arg0) { Raise(new object[] { arg0 }, d => ((UnityAction<T0>)d)(arg0)); }
	}
}
