// Starts the game as the example does, on fresh prefs and a fixed seed, and keeps what it prints.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Play {
	public readonly List<string> events = new List<string>();
	public readonly Settings settings;

	public Play(string player = null, int seed = 1) {
		string dir = Path.Combine(Path.GetTempPath(), "slayin-tests", Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		settings = new Settings { prefs = Path.Combine(dir, "prefs.json"), googlePlay = Path.Combine(dir, "googleplay.json"), scores = Path.Combine(dir, "scores.json"), player = player, friends = new[] { "Alice", "Bob" }, port = 0, seed = seed };
		Engine.log = events.Add;
		Input.horizontal = 0;
		Game.pause = false;
		Game.isBossRush = Game.isAdvanced = Game.showFinalText = false;
		typeof(ScreenManager).GetField("prevScene", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, ScreenManager.TITLE);
	}

	// Starts on the title screen; `prefs` are set before, as a former run would have left them.
	public Play start(Action prefs = null) {
		// as in a new process, the former run's title no longer listens for the sign-in (Engine.reset calls no OnDestroy)
		typeof(GooglePlayConnection).GetField("ActionConnectionResultReceived", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, (Action<GooglePlayConnectionResult>)delegate { });
		PlayerPrefs.open(settings.prefs);
		if (prefs != null) prefs();
		PlayerPrefs.Save();
		Host.start(settings);
		return this;
	}

	public Play run(params string[] commands) {
		foreach (string c in commands) Host.command(c);
		return this;
	}

	public string screen() {
		return Host.screen();
	}

	public string text(string path) {
		return GameObject.Find(path).GetComponent<tk2dTextMesh>().text;
	}

	public bool saw(string line) {
		return events.Contains(line);
	}
}
