// Stand-in for the Unity 4 engine (UnityEngine) assets: Resources.Load of Resources/NAME.xml beside the program, TextAsset, AudioClip.
using System;
using System.IO;

namespace UnityEngine {
	public class TextAsset : Object {
		public string text;
		public TextAsset(string text) { this.text = text; }
	}

	// a blank placeholder of a sound: a name and a length in seconds
	public class AudioClip : Object {
		public float length;
		public AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	public static class Resources {
		public static Object Load(string name) {
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", name + ".xml");
			return File.Exists(file) ? new TextAsset(File.ReadAllText(file)) { name = name } : null;
		}
	}
}
