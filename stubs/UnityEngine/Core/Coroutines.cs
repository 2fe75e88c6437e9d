// Stand-in for Unity's coroutines, yield instructions, AsyncOperation (scheduler driven by EngineHost.Frame).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction { }
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForFixedUpdate : YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public virtual void Reset() { }
	}
	public class WaitForSecondsRealtime : CustomYieldInstruction
	{
		double until = -1;
		public float waitTime { get; set; }
		public WaitForSecondsRealtime(float time) { waitTime = time; }
		public override bool keepWaiting
		{
			get
			{
				if (until < 0) until = Time._ut + waitTime;
				if (Time._ut + 1e-6 < until) return true;
				until = -1;
				return false;
			}
		}
	}

	public class AsyncOperation : YieldInstruction
	{
		internal bool _done;
		internal float _progress;
		public bool isDone { get { return _done; } }
		public bool allowSceneActivation { get; set; } = true;
		/// <summary>
		/// In this stub, a handler added after Finish is never called. Unity instead calls it at
		/// once when the operation is already done.
		/// </summary>
		public event Action<AsyncOperation> completed;
		internal void Finish()
		{
			_done = true; _progress = 1f;
			try { completed?.Invoke(this); } catch (Exception e) { Msg.Report(e, "AsyncOperation.completed"); }
		}
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator root;
		internal string method;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal bool done;
		internal int kind, frame;      // kind: 0 next frame, 1 scaled time, 2 end of frame, 3 fixed step, 4 another coroutine, 5 async op
		internal double until;
		internal object on;
		internal Coroutine() { }
	}

	internal static class Coroutines
	{
		internal static readonly List<Coroutine> all = new List<Coroutine>();

		internal static Coroutine Start(MonoBehaviour mb, IEnumerator routine, string method)
		{
			if (routine == null) return null;
			if (!mb._go.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
				return null;
			}
			var co = new Coroutine { owner = mb, root = routine, method = method };
			co.stack.Push(routine);
			all.Add(co);
			Step(co);
			return co;
		}

		internal static void Stop(MonoBehaviour mb, Predicate<Coroutine> which)
		{
			foreach (var c in all) if (ReferenceEquals(c.owner, mb) && which(c)) c.done = true;
		}

		static string Where(Coroutine co, IEnumerator e)
		{
			string n = e.GetType().Name;
			int a = n.IndexOf('<'), b = n.IndexOf('>');
			return co.owner.GetType().Name + "." + (a >= 0 && b > a ? n.Substring(a + 1, b - a - 1) : n);
		}

		// Runs the coroutine until its next yield and records what it waits for.
		internal static void Step(Coroutine co)
		{
			while (!co.done)
			{
				if (co.owner._destroyed) { co.done = true; return; }
				var e = co.stack.Peek();
				bool more;
				try { more = e.MoveNext(); }
				catch (Exception ex) { Msg.Report(ex, Where(co, e)); co.done = true; return; }
				if (!more)
				{
					co.stack.Pop();
					if (co.stack.Count == 0) co.done = true;
					continue;
				}
				object y = e.Current;
				co.on = y;
				co.kind = 0; co.frame = Time.frameCount + 1;
				if (y is WaitForSeconds w) { co.kind = 1; co.until = Time._t + w.seconds; }
				else if (y is WaitForEndOfFrame) co.kind = 2;
				else if (y is WaitForFixedUpdate) co.kind = 3;
				else if (y is Coroutine) co.kind = 4;
				else if (y is AsyncOperation) co.kind = 5;
				else if (y is IEnumerator ie) { co.stack.Push(ie); continue; }
				return;
			}
		}

		static bool Ready(Coroutine co)
		{
			switch (co.kind)
			{
				case 0: return Time.frameCount >= co.frame;
				case 1: return Time._t + 1e-6 >= co.until;
				case 4: return ((Coroutine)co.on).done;
				case 5: return ((AsyncOperation)co.on).isDone;
			}
			return false;
		}

		// kind: 0 = the regular pass after Update; 2 = end of frame; 3 = after the fixed step.
		internal static void Run(int kind)
		{
			foreach (var co in all.ToArray())
			{
				if (co.done) continue;
				if (kind == 0 ? Ready(co) : co.kind == kind) Step(co);
			}
			all.RemoveAll(c => c.done);
		}
	}
}
