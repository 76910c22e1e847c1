// Stand-in for the Unity 4 engine (UnityEngine): plain, no rendering; see README.
using System;

namespace UnityEngine {
	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

		public T GetComponent<T>() {
			return gameObject.GetComponent<T>();
		}

		public Component GetComponent(Type t) {
			return gameObject.GetComponent(t);
		}

		public Component GetComponent(string type) {
			return gameObject.GetComponent(type);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false) {
			return gameObject.GetComponentsInChildren<T>(includeInactive);
		}

		// Unity 4 shortcuts; renderer adds a plain Renderer when the object has none
		public Renderer renderer { get { return gameObject.renderer; } }
		public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		public void SendMessage(string method) {
			gameObject.SendMessage(method);
		}

		public void SendMessage(string method, object value) {
			gameObject.SendMessage(method, value);
		}

		public void SendMessageUpwards(string method) {
			gameObject.SendMessageUpwards(method);
		}

		public void SendMessageUpwards(string method, object value) {
			gameObject.SendMessageUpwards(method, value);
		}

		public void BroadcastMessage(string method) {
			gameObject.BroadcastMessage(method);
		}
	}

	public class Behaviour : Component {
		[SerializeField] bool _enabled = true;

		public bool enabled {
			get { return _enabled; }
			set {
				if (value == _enabled) return;
				_enabled = value;
				enabledChanged();
			}
		}

		internal virtual void enabledChanged() {
		}
	}

	// What draws the object; here only whether it would be drawn.
	public class Renderer : Component {
		/// <summary>
		/// Only a stored flag: clearing it hides nothing, whereas in Unity disabling a renderer
		/// stops the object being drawn.
		/// </summary>
		public bool enabled = true;
	}
}
