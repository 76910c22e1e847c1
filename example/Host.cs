// What the Unity player does around the scripts: settings, the scene builder, the frame loop, input, the screen.
using System;
using System.IO;
using System.Text;
using System.Text.Json;
using UnityEngine;

/// <summary>
/// Defaults used when the settings file is missing or leaves a key out; load turns only prefs,
/// googlePlay and scores into paths.
/// </summary>
public class Settings {
	public string prefs = "prefs.json";
	public string googlePlay = "googleplay.json";
	public string scores = "scores.json";
	public string player = "Player";
	public string[] friends = new string[0];
	public int port = 8087;
	public int seed = 1;

	// Files named in the settings live in ~/.slayin unless the path is absolute.
	public static Settings load(string path) {
		// With no file, every field keeps the default above.
		Settings s = File.Exists(path) ? JsonSerializer.Deserialize<Settings>(File.ReadAllText(path), new JsonSerializerOptions { IncludeFields = true }) : new Settings();
		string dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".slayin");
		Directory.CreateDirectory(dir);
		s.prefs = Path.Combine(dir, s.prefs);
		s.googlePlay = Path.Combine(dir, s.googlePlay);
		s.scores = Path.Combine(dir, s.scores);
		return s;
	}
}

public static class Host {
	public static void start(Settings s) {
		// Set-up order: the engine is reset, the prefs file is opened, the model is cleared and
		// the seed is set before any scene exists.
		Engine.reset();
		PlayerPrefs.open(s.prefs);
		GameModel.clear();
		UnityEngine.Random.seed = s.seed;
		GooglePlayConnection.playerName = s.player;
		GooglePlayConnection.friendNames = s.friends;
		GooglePlayConnection.storePath = s.googlePlay;
		// The score server is started on the configured port, keeps its scores in the scores file
		// and is handed to ServerManager.
		ServerManager.SERVER = ScoreServer.start(s.port, s.scores);
		// The builder is set before LoadLevel so that titleScreen is built by Scenes.build; one
		// frame is then stepped before the first command is read.
		Application.sceneBuilder = Scenes.build;
		Application.LoadLevel("titleScreen");
		Engine.step();
	}

	// Runs one typed command; false when the game is to end.
	public static bool command(string line) {
		// Any exception a command throws, such as int.Parse on "wait x", goes to Engine.fault and
		// the loop carries on.
		try {
			return run(line);
		} catch (Exception e) {
			Engine.fault(e);
			return true;
		}
	}

	static bool run(string line) {
		// "  click   btn " splits to ["click", "btn"]; a blank line gives no words and runs no
		// frame.
		string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return true;
		switch (w[0]) {
			case "click":
				GameObject go = GameObject.Find(w.Length > 1 ? w[1] : "");
				tk2dUIItem item = go != null ? go.GetComponent<tk2dUIItem>() : null;
				if (item == null) Engine.log("no button: " + (w.Length > 1 ? w[1] : ""));
				else item.SimulateClick();
				Engine.step();
				break;
			case "key":
				KeyCode k;
				if (w.Length > 1 && Enum.TryParse(w[1], true, out k)) Input.pressKey(k);
				else Engine.log("no key: " + (w.Length > 1 ? w[1] : ""));
				Engine.step();
				break;
			case "hold":
				// "hold left" gives -1 and "hold right" gives 1; any other word, or none, gives 0
				// and so releases the direction.
				Input.horizontal = w.Length > 1 && w[1] == "left" ? -1 : w.Length > 1 && w[1] == "right" ? 1 : 0;
				Engine.step();
				break;
			case "jump":
				Input.pressJump();
				Engine.step();
				break;
			case "touch":
				// Without two numbers the touch lands in the middle of the screen; two frames
				// follow.
				Input.touch(w.Length > 2 ? new Vector2(float.Parse(w[1]), float.Parse(w[2])) : new Vector2(Screen.width / 2, Screen.height / 2));
				Engine.run(2);
				break;
			case "wait":
				// "wait" alone runs one frame, and "wait 30" runs thirty.
				Engine.run(w.Length > 1 ? int.Parse(w[1]) : 1);
				break;
			case "show":
				Console.Write(screen());
				break;
			case "quit":
				return false;
			default:
				Engine.log("unknown command: " + w[0]);
				break;
		}
		// Every command except quit ends here, so a quit the game requested stops the loop after
		// the command that caused it.
		return !Application.quitRequested;
	}

	// Each active object with a visible text or sprite, indented under its shown parent.
	public static string screen() {
		StringBuilder sb = new StringBuilder();
		// Only roots start the recursion, so each object is reached once, through its root.
		foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
			if (t.parent == null) print(t, 0, sb);
		return sb.ToString();
	}

	/// <summary>
	/// An inactive object hides its whole subtree, and an object with no Renderer counts as
	/// visible. A line is written only for a visible object with non-empty text or any sprite, and
	/// only then does depth grow. A child of an unprinted root therefore starts at column 0.
	/// </summary>
	static void print(Transform t, int depth, StringBuilder sb) {
		if (!t.gameObject.activeInHierarchy) return;
		Renderer r = t.GetComponent<Renderer>();
		bool visible = r == null || r.enabled;
		tk2dTextMesh text = t.GetComponent<tk2dTextMesh>();
		tk2dBaseSprite sprite = t.GetComponent<tk2dBaseSprite>();
		if (visible && (text != null && !string.IsNullOrEmpty(text.text) || sprite != null)) {
			sb.Append(new string(' ', depth * 2)).Append(t.name);
			if (sprite != null) sb.Append(" [").Append(sprite.CurrentSprite).Append(']');
			if (text != null) sb.Append(": ").Append(text.text.Replace("\n", " / "));
			sb.Append('\n');
			depth++;
		}
		foreach (Transform c in t) print(c, depth, sb);
	}
}
