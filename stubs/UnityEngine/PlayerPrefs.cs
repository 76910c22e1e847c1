// Stand-in for the Unity 4 engine (UnityEngine) PlayerPrefs: a real store, kept in a JSON file the host names (open).
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine {
	public static class PlayerPrefs {
		class Store {
			public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
			public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
		}
		static Store store = new Store();
		static string path;

		// host: use that file from now on (loaded if present, else empty); null: memory only
		public static void open(string file) {
			path = file;
			store = file != null && File.Exists(file) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(file)) : new Store();
		}

		public static int GetInt(string key, int def = 0) { return store.ints.TryGetValue(key, out int v) ? v : def; }
		public static string GetString(string key, string def = "") { return store.strings.TryGetValue(key, out string v) ? v : def; }
		public static void SetInt(string key, int v) { store.strings.Remove(key); store.ints[key] = v; }
		public static void SetString(string key, string v) { store.ints.Remove(key); store.strings[key] = v; }
		public static bool HasKey(string key) { return store.ints.ContainsKey(key) || store.strings.ContainsKey(key); }
		public static void DeleteKey(string key) { store.ints.Remove(key); store.strings.Remove(key); }
		public static void DeleteAll() { store = new Store(); }
		public static void Save() {
			if (path != null) File.WriteAllText(path, JsonSerializer.Serialize(store, new JsonSerializerOptions { WriteIndented = true, Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping }));
		}
	}
}
