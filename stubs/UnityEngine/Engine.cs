// Stand-in for the Unity 4 engine (UnityEngine): plain, no rendering; see README.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	// The frame loop and the host's handle on it: one step is one frame of 1/60 s.
	public static class Engine {
		public static Action<string> log = Console.WriteLine;
		internal static int nextId;
		internal static List<GameObject> objects = new List<GameObject>();	// the scene, creation order
		internal static List<MonoBehaviour> scripts = new List<MonoBehaviour>();
		internal static List<Coroutine> routines = new List<Coroutine>();
		internal static List<Invocation> invokes = new List<Invocation>();
		internal static List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
		internal static List<GameObject> building;	// objects made while the scene builder runs
		internal static string levelToLoad;
		static List<Action> queued = new List<Action>();

		// an exception in a script is printed and the frame goes on, as in Unity
		public static void fault(Exception e) {
			Console.Error.WriteLine(e);
			string at = e.StackTrace == null ? "" : e.StackTrace.Split('\n')[0].Trim();
			log("error: " + e.GetType().Name + ": " + e.Message + " " + at);
		}

		public static void nextFrame(Action a) {
			queued.Add(a);
		}

		public static void run(int frames) {
			for (int i = 0; i < frames; i++) step();
		}

		public static void step() {
			List<Action> acts = queued;
			queued = new List<Action>();
			foreach (Action a in acts) a();
			MonoBehaviour[] now = scripts.ToArray();
			start(now);
			foreach (MonoBehaviour m in now) if (m.started && m.runs) m.call("Update");
			foreach (Invocation i in invokes.ToArray()) {
				if (!due(i.at) || !invokes.Remove(i)) continue;
				if (!i.owner.destroyed && i.owner.gameObject.running) i.owner.call(i.method);
			}
			foreach (Coroutine c in routines.ToArray()) {
				if (c.owner.destroyed || !c.owner.gameObject.running) c.done = true;
				if (c.ready) c.advance();
			}
			routines.RemoveAll(c => c.done);
			start(scripts.ToArray());	// what came during the frame starts before its first physics message, as in Unity
			// Physics moves the bodies and sends its trigger and collision messages once per
			// frame, after Update, invokes and coroutines, using the 1/60 s frame step; Unity runs
			// physics in fixed 0.02 s steps ahead of Update.
			Physics2D.step();
			endFrame();
			Time.frameCount++;
			// Time comes from the frame count rather than a clock, so after 90 steps of 1/60 s it
			// reads 1.5 on every run, while Unity's Time.time follows real elapsed time.
			Time.time = (float)(Time.frameCount * (double)Time.deltaTime);
			Input.endFrame();
		}

		static void start(MonoBehaviour[] ms) {
			foreach (MonoBehaviour m in ms) {
				if (m.started || !m.runs) continue;
				m.started = true;
				IEnumerator r = m.call("Start") as IEnumerator;
				if (r != null) m.StartCoroutine(r);
			}
		}

		internal static bool due(float at) {
			return Time.time + 0.0001f >= at;
		}

		static void endFrame() {
			while (true) {
				List<KeyValuePair<Object, float>> now = doomed.FindAll(d => due(d.Value));
				if (now.Count == 0) break;
				doomed.RemoveAll(d => due(d.Value));
				foreach (KeyValuePair<Object, float> d in now) kill(d.Key);
			}
			if (levelToLoad != null) {
				string name = levelToLoad;
				levelToLoad = null;
				foreach (GameObject g in objects.ToArray()) if (g.transform.parentT == null && !g.keep) kill(g);
				Application.loadedLevelName = name;
				log("scene: " + name);
				building = new List<GameObject>();
				try {
					if (Application.sceneBuilder != null) Application.sceneBuilder(name);
				} finally {
					List<GameObject> made = building;
					building = null;
					foreach (GameObject g in made) g.pending = false;
					foreach (GameObject g in made) if (g.running && g.activeInHierarchy) wakeAll(g);
				}
			}
			scripts.RemoveAll(m => m.destroyed);
		}

		static void wakeAll(GameObject g) {
			foreach (Component c in g.comps.ToArray()) if (c is MonoBehaviour && !c.destroyed) ((MonoBehaviour)c).wake();
		}

		static void kill(Object o) {
			// Destroying a Transform is skipped without a word; Unity also keeps the Transform but
			// logs an error.
			if (o.destroyed || o is Transform) return;
			GameObject g = o as GameObject;
			if (g == null) {
				if (o is Component) killComponent((Component)o);
				o.destroyed = true;
				return;
			}
			if (g.running && g.activeInHierarchy) g.activated(false);
			killTree(g);
			if (g.transform.parentT != null) g.transform.parentT.children.Remove(g.transform);
		}

		static void killTree(GameObject g) {
			foreach (Component c in g.comps.ToArray()) {
				MonoBehaviour m = c as MonoBehaviour;
				if (m != null && m.awoken && g.running) m.call("OnDestroy");
				c.destroyed = true;
			}
			g.destroyed = true;
			objects.Remove(g);
			foreach (Transform t in g.transform.children.ToArray()) killTree(t.gameObject);
		}

		static void killComponent(Component c) {
			MonoBehaviour m = c as MonoBehaviour;
			if (m != null && m.awoken) {
				if (m.gameObject.activeInHierarchy) m.sleep(true);
				m.call("OnDestroy");
			}
			c.gameObject.comps.Remove(c);
		}

		// everything goes (DontDestroyOnLoad objects too), quietly
		public static void reset() {
			foreach (GameObject g in objects) {
				g.destroyed = true;
				foreach (Component c in g.comps) c.destroyed = true;
			}
			objects.Clear();
			scripts.Clear();
			routines.Clear();
			invokes.Clear();
			doomed.Clear();
			Physics2D.touching.Clear();
			queued.Clear();
			building = null;
			levelToLoad = null;
			nextId = 0;
			Time.time = 0;
			Time.frameCount = 0;
			Application.loadedLevelName = null;
			Application.quitRequested = false;
		}

		// go and its children leave the scene as an asset, for Object.Instantiate
		public static GameObject prefab(GameObject go) {
			go.asset = true;
			objects.Remove(go);
			foreach (Transform t in go.transform.children) prefab(t.gameObject);
			return go;
		}

		// scene objects (and their components) of type t on active objects, creation order
		internal static IEnumerable<Object> found(Type t) {
			foreach (GameObject g in objects) {
				if (!g.inScene || !g.activeInHierarchy) continue;
				if (t.IsInstanceOfType(g)) yield return g;
				foreach (Component c in g.comps) if (t.IsInstanceOfType(c)) yield return c;
			}
		}

		static Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();

		// the most derived method of that name; with a value, the 1-parameter one if any, else the 0-parameter one (and back)
		internal static MethodInfo method(Type type, string name, bool withValue) {
			var key = (type, name, withValue);
			MethodInfo cached;
			if (methods.TryGetValue(key, out cached)) return cached;
			MethodInfo[] best = new MethodInfo[2];
			for (Type t = type; t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					int n = m.GetParameters().Length;
					if (m.Name == name && n < 2 && !m.IsGenericMethodDefinition && best[n] == null) best[n] = m;
				}
			return methods[key] = withValue ? best[1] ?? best[0] : best[0] ?? best[1];
		}

		// Instantiate: copies the tree, its components and their serialized fields; references into the tree point at the copies
		internal static Object clone(Object o, bool place, Vector3 position, Quaternion rotation) {
			GameObject src = o as GameObject ?? ((Component)o).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<GameObject> made = new List<GameObject>();
			GameObject copy = copyTree(src, null, map, made);
			copy.name = src.name + "(Clone)";
			copy.transform.localPosition = place ? position : src.transform.position;
			copy.transform.localRotation = place ? rotation : src.transform.rotation;
			copy.transform.localScale = src.transform.lossyScale;
			foreach (KeyValuePair<Object, Object> kv in map)
				if (kv.Key is Component && !(kv.Key is Transform)) copyFields(kv.Key, kv.Value, map);
			foreach (GameObject g in made) if (g.running && g.activeInHierarchy) wakeAll(g);
			return map[o];
		}

		static GameObject copyTree(GameObject s, Transform parent, Dictionary<Object, Object> map, List<GameObject> made) {
			GameObject g = new GameObject(s.name);
			g.tag = s.tag;
			g.layer = s.layer;
			g.active = s.active;
			made.Add(g);
			map[s] = g;
			map[s.transform] = g.transform;
			Transform t = g.transform;
			t.localPosition = s.transform.localPosition;
			t.localScale = s.transform.localScale;
			t.localRotation = s.transform.localRotation;
			if (parent != null) {
				t.parentT = parent;
				parent.children.Add(t);
			}
			foreach (Component c in s.comps) {
				if (c is Transform) continue;
				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				g.attach(copy);
				map[c] = copy;
			}
			foreach (Transform c in s.transform.children) copyTree(c.gameObject, t, map, made);
			return g;
		}

		static Dictionary<Type, List<FieldInfo>> serialized = new Dictionary<Type, List<FieldInfo>>();

		static void copyFields(Object from, Object to, Dictionary<Object, Object> map) {
			List<FieldInfo> fs;
			Type type = from.GetType();
			if (!serialized.TryGetValue(type, out fs)) {
				serialized[type] = fs = new List<FieldInfo>();
				for (Type t = type; t != typeof(Component); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (saved(f)) fs.Add(f);
			}
			foreach (FieldInfo f in fs) f.SetValue(to, remap(f.GetValue(from), map));
		}

		// Unity's rule: public or [SerializeField] fields (and here public auto-properties), not readonly or [NonSerialized],
		// of a serializable kind (no delegates, dictionaries or plain classes)
		static bool saved(FieldInfo f) {
			if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) return false;
			bool shown = f.IsPublic || f.IsDefined(typeof(SerializeField), false);
			if (!shown && f.Name.EndsWith(">k__BackingField")) {
				PropertyInfo p = f.DeclaringType.GetProperty(f.Name.Substring(1, f.Name.IndexOf('>') - 1));
				shown = p != null && p.GetGetMethod() != null && p.GetSetMethod() != null;
			}
			Type t = f.FieldType;
			if (t.IsArray && t.GetArrayRank() == 1) t = t.GetElementType();
			else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) t = t.GetGenericArguments()[0];
			return shown && !typeof(Delegate).IsAssignableFrom(t) && (t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
				|| t.IsClass && !t.IsGenericType && t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly == typeof(Engine).Assembly);
		}

		static object remap(object v, Dictionary<Object, Object> map) {
			Object o = v as Object;
			Object copy;
			if ((object)o != null) return map.TryGetValue(o, out copy) ? copy : o;
			if (v is Array) {
				Array a = (Array)((Array)v).Clone();
				for (int i = 0; i < a.Length; i++) a.SetValue(remap(a.GetValue(i), map), i);
				return a;
			}
			if (v is IList) {
				IList l = (IList)Activator.CreateInstance(v.GetType());
				foreach (object e in (IList)v) l.Add(remap(e, map));
				return l;
			}
			// Values that are not Objects, arrays or lists, [Serializable] class instances
			// included, reach the clone as the same reference, whereas Unity's Instantiate gives
			// the clone its own copy of such serialized data.
			return v;
		}
	}
}
