// Stand-in for the Unity 4 engine (UnityEngine): plain, no rendering; see README.
using System;
using System.Collections.Generic;

#pragma warning disable 660, 661
namespace UnityEngine {
	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute {
	}

	// Base of everything the engine owns; a destroyed object equals null, as in Unity.
	public class Object {
		internal bool destroyed;
		internal int id = Engine.nextId++;
		public virtual string name { get; set; }

		static bool alive(Object o) {
			return (object)o != null && !o.destroyed;
		}

		public static bool operator ==(Object a, Object b) {
			bool la = alive(a), lb = alive(b);
			return la && lb ? (object)a == (object)b : la == lb;
		}

		public static bool operator !=(Object a, Object b) {
			return !(a == b);
		}

		public static implicit operator bool(Object o) {
			return alive(o);
		}

		public static void Destroy(Object o) {
			Destroy(o, 0);
		}

		public static void Destroy(Object o, float delay) {
			if (alive(o)) Engine.doomed.Add(new KeyValuePair<Object, float>(o, Time.time + delay));
		}

		public static Object Instantiate(Object o) {
			return Engine.clone(o, false, Vector3.zero, Quaternion.identity);
		}

		public static Object Instantiate(Object o, Vector3 position, Quaternion rotation) {
			return Engine.clone(o, true, position, rotation);
		}

		public static void DontDestroyOnLoad(Object o) {
			GameObject g = o as GameObject ?? ((Component)o).gameObject;
			g.transform.root.gameObject.keep = true;
		}

		public static T FindObjectOfType<T>() where T : Object {
			return (T)FindObjectOfType(typeof(T));
		}

		public static Object FindObjectOfType(Type t) {
			foreach (Object o in Engine.found(t)) return o;
			return null;
		}

		public static T[] FindObjectsOfType<T>() where T : Object {
			List<T> r = new List<T>();
			foreach (Object o in Engine.found(typeof(T))) r.Add((T)o);
			return r.ToArray();
		}

		// an array of t, as Unity makes it, so that src may cast it to t[]
		public static Object[] FindObjectsOfType(Type t) {
			List<Object> l = new List<Object>(Engine.found(t));
			Object[] r = (Object[])Array.CreateInstance(t, l.Count);
			l.CopyTo(r);
			return r;
		}

		public override string ToString() {
			// Gives the short type name, e.g. "Player (GameObject)", where Unity writes the full
			// one, "Player (UnityEngine.GameObject)".
			return name + " (" + GetType().Name + ")";
		}
	}
}
