// Stand-in for the Unity 4 engine (UnityEngine): plain, no rendering; see README.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class GameObject : Object {
		public string tag = "Untagged";
		public int layer;
		internal bool active = true, asset, pending, keep;
		internal List<Component> comps = new List<Component>();
		public Transform transform { get; private set; }

		public GameObject() : this("New Game Object") {
		}

		public GameObject(string name) {
			this.name = name;
			attach(transform = new Transform());
			Engine.objects.Add(this);
			if (Engine.building != null) {
				pending = true;
				Engine.building.Add(this);
			}
		}

		// in the scene (not a prefab, not destroyed), and its scripts running (not waiting for the scene builder to end)
		internal bool inScene { get { return !asset && !destroyed; } }
		internal bool running { get { return inScene && !pending; } }

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parentT == null || transform.parentT.gameObject.activeInHierarchy); } }

		public void SetActive(bool v) {
			if (v == active) return;
			bool was = activeInHierarchy;
			active = v;
			if (was != activeInHierarchy) activated(!was);
		}

		// activeInHierarchy turned to `on`: Awake/OnEnable or OnDisable down the tree
		internal void activated(bool on) {
			if (running) {
				foreach (Component c in comps.ToArray()) {
					MonoBehaviour m = c as MonoBehaviour;
					if (m == null) continue;
					if (on) m.wake();
					else if (m.awoken) m.sleep(true);
				}
			}
			foreach (Transform t in transform.children.ToArray()) if (t.gameObject.active) t.gameObject.activated(on);
		}

		internal void attach(Component c) {
			c.gameObject = this;
			comps.Add(c);
			if (c is MonoBehaviour) Engine.scripts.Add((MonoBehaviour)c);
		}

		public T AddComponent<T>() where T : Component {
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type t) {
			Component c = (Component)Activator.CreateInstance(t, true);
			attach(c);
			if (c is MonoBehaviour && running && activeInHierarchy) ((MonoBehaviour)c).wake();
			return c;
		}

		public T GetComponent<T>() {
			foreach (Component c in comps) if (c is T) return (T)(object)c;
			return default(T);
		}

		public Component GetComponent(Type t) {
			foreach (Component c in comps) if (t.IsInstanceOfType(c)) return c;
			return null;
		}

		public Component GetComponent(string type) {
			foreach (Component c in comps)
				for (Type t = c.GetType(); t != null; t = t.BaseType) if (t.Name == type) return c;
			return null;
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false) {
			List<T> r = new List<T>();
			gather(r, includeInactive);
			return r.ToArray();
		}

		void gather<T>(List<T> r, bool all) {
			if (!all && !activeInHierarchy) return;
			foreach (Component c in comps) if (c is T) r.Add((T)(object)c);
			foreach (Transform t in transform.children) t.gameObject.gather(r, all);
		}

		/// <summary>
		/// With no Renderer, this stub adds one and returns it, while Unity 4's renderer property
		/// gives null.
		/// </summary>
		public Renderer renderer {
			get { return GetComponent<Renderer>() ?? AddComponent<Renderer>(); }
		}

		// Messages go to every script on an active object (disabled ones too, as in Unity).
		public void SendMessage(string method) {
			send(method, null, false);
		}

		public void SendMessage(string method, object value) {
			send(method, value, true);
		}

		internal void send(string method, object value, bool withValue) {
			if (!running || !activeInHierarchy) return;
			foreach (Component c in comps.ToArray()) {
				MonoBehaviour m = c as MonoBehaviour;
				if (m != null && m.call(method, value, withValue) is System.Collections.IEnumerator r) m.StartCoroutine(r);	// a coroutine starts, as in Unity
			}
		}

		public void SendMessageUpwards(string method) {
			for (Transform t = transform; t != null; t = t.parentT) t.gameObject.send(method, null, false);
		}

		public void SendMessageUpwards(string method, object value) {
			for (Transform t = transform; t != null; t = t.parentT) t.gameObject.send(method, value, true);
		}

		public void BroadcastMessage(string method) {
			BroadcastMessage(method, null);
		}

		public void BroadcastMessage(string method, object value) {
			send(method, value, value != null);
			foreach (Transform t in transform.children.ToArray()) t.gameObject.BroadcastMessage(method, value);
		}

		// the active object of that name, or at that path ("a/b": b under an object named a; "/a/b": a is a root)
		public static GameObject Find(string name) {
			bool root = name.StartsWith("/");
			string[] p = (root ? name.Substring(1) : name).Split(new[] { '/' }, 2);
			foreach (GameObject g in Engine.objects) {
				if (!g.inScene || g.name != p[0] || !g.activeInHierarchy || root && g.transform.parentT != null) continue;
				if (p.Length == 1) return g;
				Transform t = g.transform.Find(p[1]);
				if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
			}
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag) {
			List<GameObject> r = new List<GameObject>();
			// A tag that no object carries gives an empty array here, even if it was never
			// defined; Unity throws for a tag not defined in the project.
			foreach (GameObject g in Engine.objects) if (g.inScene && g.tag == tag && g.activeInHierarchy) r.Add(g);
			return r.ToArray();
		}
	}
}
