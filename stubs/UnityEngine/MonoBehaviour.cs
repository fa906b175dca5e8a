// Stand-in for UnityEngine.MonoBehaviour: coroutines, Invoke and the yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForFixedUpdate : YieldInstruction { }

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public void Reset() { }
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
		/// <summary>
		/// Progress jumps straight from 0 to 1 when isDone is set, unlike Unity, which reports
		/// intermediate values while the operation runs.
		/// </summary>
		public float progress { get { return isDone ? 1f : 0f; } }
		public bool allowSceneActivation = true;
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal readonly MonoBehaviour owner;
		internal readonly string methodName;
		internal object waitingFor;
		internal float resumeAt;
		internal bool done;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			this.owner = owner;
			this.methodName = methodName;
			stack.Push(routine);
		}

		/// <summary>Runs the routine up to its next yield and records what it waits for.</summary>
		internal void advance()
		{
			waitingFor = null;
			while (!done)
			{
				IEnumerator top = stack.Peek();
				bool moved = false;
				EngineHost.guard(owner, () => moved = top.MoveNext());
				if (!moved)
				{
					stack.Pop();
					if (stack.Count == 0) done = true;
					continue;
				}
				object y = top.Current;
				if (y is Coroutine c && c.done) continue;
				if (y is IEnumerator nested && !(y is CustomYieldInstruction))
				{
					stack.Push(nested);
					continue;
				}
				if (y is WaitForSeconds w) resumeAt = Time.time + w.seconds;
				waitingFor = y ?? EngineHost.nextFrame;
				return;
			}
		}

		internal bool ready(EngineHost.Phase phase)
		{
			switch (waitingFor)
			{
				case WaitForEndOfFrame _: return phase == EngineHost.Phase.EndOfFrame;
				case WaitForFixedUpdate _: return phase == EngineHost.Phase.Fixed;
				default:
					if (phase != EngineHost.Phase.Update) return false;
					switch (waitingFor)
					{
						case WaitForSeconds _: return Time.time >= resumeAt;
						case Coroutine c: return c.done;
						case AsyncOperation op: return op.isDone;
						case WWW www: return www.waitDone();
						case CustomYieldInstruction cy: return !cy.keepWaiting;
						default: return true;
					}
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started, onEnableCalled;
		public bool useGUILayout = true;

		public static void print(object message) { Debug.Log(message); }

		public Coroutine StartCoroutine(IEnumerator routine) { return startCoroutine(routine, null); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value)
		{
			var m = Messages.find(GetType(), methodName);
			if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			var routine = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
			return startCoroutine(routine, methodName);
		}
		Coroutine startCoroutine(IEnumerator routine, string methodName)
		{
			if (routine == null) return null;
			if (!gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			var c = new Coroutine(this, routine, methodName);
			EngineHost.coroutines.Add(c);
			c.advance();
			return c;
		}
		public void StopCoroutine(string methodName) { foreach (Coroutine c in EngineHost.coroutines.Where(c => c.owner == (object)this && c.methodName == methodName)) c.done = true; }
		public void StopCoroutine(IEnumerator routine) { foreach (Coroutine c in EngineHost.coroutines.Where(c => c.owner == (object)this && c.stack.Contains(routine))) c.done = true; }
		public void StopCoroutine(Coroutine routine) { if (routine != null) routine.done = true; }
		public void StopAllCoroutines() { EngineHost.stopCoroutines(this); }

		public void Invoke(string methodName, float time) { EngineHost.invokes.Add(new EngineHost.Invocation { owner = this, method = methodName, at = Time.time + time, repeat = -1 }); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { EngineHost.invokes.Add(new EngineHost.Invocation { owner = this, method = methodName, at = Time.time + time, repeat = repeatRate }); }
		public void CancelInvoke() { EngineHost.invokes.RemoveAll(i => i.owner == (object)this); }
		public void CancelInvoke(string methodName) { EngineHost.invokes.RemoveAll(i => i.owner == (object)this && i.method == methodName); }
		public bool IsInvoking(string methodName) { return EngineHost.invokes.Any(i => i.owner == (object)this && i.method == methodName); }
		public bool IsInvoking() { return EngineHost.invokes.Any(i => i.owner == (object)this); }
	}
}
