// Stand-in for the Unity 4 engine (UnityEngine): plain, no rendering; see README.
using System;

namespace UnityEngine {
	// Scene loading goes through the host's scene builder; OpenURL and Quit only tell the host.
	public static class Application {
		public static Action<string> sceneBuilder;
		public static string loadedLevelName;
		public static bool quitRequested;

		// at the end of the frame (see Engine.step)
		public static void LoadLevel(string name) {
			Engine.levelToLoad = name;
		}

		public static void OpenURL(string url) {
			Engine.log("url: " + url);
		}

		public static void Quit() {
			Engine.log("quit");
			quitRequested = true;
		}
	}

	// Orthographic, orthographicSize world units from the middle of the screen to its top edge.
	public class Camera : Behaviour {
		public bool orthographic = true;
		public float orthographicSize = 3.2f;

		// the first camera tagged MainCamera on an active object, else one made at (0, 0)
		public static Camera main {
			get {
				foreach (Camera c in FindObjectsOfType<Camera>()) if (c.enabled && c.tag == "MainCamera") return c;
				GameObject g = new GameObject("Main Camera");
				g.tag = "MainCamera";
				return g.AddComponent<Camera>();
			}
		}

		public Vector3 ScreenToWorldPoint(Vector3 p) {
			Vector3 o = transform.position;
			float k = 2 * orthographicSize / Screen.height;
			return new Vector3(o.x + (p.x - Screen.width / 2f) * k, o.y + (p.y - Screen.height / 2f) * k, o.z + p.z);
		}
	}
}
