// Stand-in for the Unity 4 engine (UnityEngine): plain, no rendering; see README.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	// Scripts: message methods (any access level, base classes too) found by name, as Unity does.
	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;

		internal bool runs { get { return enabled && !destroyed && gameObject.running && gameObject.activeInHierarchy; } }

		internal object call(string method, object value = null, bool withValue = false) {
			MethodInfo m = Engine.method(GetType(), method, withValue);
			if (m == null) return null;
			try {
				return m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { value }, null);
			} catch (Exception e) {
				Engine.fault(e);
				return null;
			}
		}

		// the object became active in the hierarchy (or this was added to an active one)
		internal void wake() {
			if (!awoken) {
				awoken = true;
				call("Awake");
			}
			if (runs) call("OnEnable");
		}

		internal void sleep(bool deactivated) {
			if (enabled) call("OnDisable");
			if (deactivated) StopAllCoroutines();
		}

		internal override void enabledChanged() {
			if (awoken && !destroyed && gameObject.activeInHierarchy) call(enabled ? "OnEnable" : "OnDisable");
		}

		public void Invoke(string method, float delay) {
			Engine.invokes.Add(new Invocation { owner = this, method = method, at = Time.time + delay });
		}

		public void CancelInvoke(string method) {
			Engine.invokes.RemoveAll(i => i.owner == this && i.method == method);
		}

		public void CancelInvoke() {
			Engine.invokes.RemoveAll(i => i.owner == this);
		}

		// runs at once up to its first yield; not on an inactive object (as Unity)
		public Coroutine StartCoroutine(IEnumerator routine) {
			Coroutine c = new Coroutine { owner = this, last = Time.frameCount };
			c.stack.Push(routine);
			if (!gameObject.activeInHierarchy) c.done = true;
			else {
				Engine.routines.Add(c);
				c.advance();
			}
			return c;
		}

		public void StopAllCoroutines() {
			foreach (Coroutine c in Engine.routines) if (c.owner == this) c.done = true;
		}
	}

	internal class Invocation {
		public MonoBehaviour owner;
		public string method;
		public float at;
	}

	// yield null or anything else: next frame; a number or WaitForSeconds: that many seconds; WWW: until done;
	// an IEnumerator: runs nested; a Coroutine: until it ends
	public class Coroutine : YieldInstruction {
		internal MonoBehaviour owner;
		internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object waitFor;
		internal float until;
		internal int last;
		internal bool done;

		internal bool ready {
			get {
				if (done || last == Time.frameCount) return false;
				if (waitFor is Coroutine && !((Coroutine)waitFor).done || waitFor is WWW && !((WWW)waitFor).isDone) return false;
				return Engine.due(until);
			}
		}

		internal void advance() {
			last = Time.frameCount;
			waitFor = null;
			until = 0;
			while (!done) {
				IEnumerator e = stack.Peek();
				bool more;
				try {
					more = e.MoveNext();
				} catch (Exception x) {
					Engine.fault(x);
					done = true;
					return;
				}
				if (!more) {
					stack.Pop();
					done = stack.Count == 0;
					continue;
				}
				object y = e.Current;
				if (y is IEnumerator) {
					stack.Push((IEnumerator)y);
					continue;
				}
				// A number waits that many seconds here; in Unity any yield value it does not
				// know, a number included, waits one frame.
				if (y is Coroutine || y is WWW) waitFor = y;
				else if (y is WaitForSeconds) until = Time.time + ((WaitForSeconds)y).seconds;
				else if (y is int || y is float || y is double) until = Time.time + Convert.ToSingle(y);
				return;
			}
		}
	}
}
