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
		// A fresh directory per Play, so prefs, sign-in and scores written by one test never reach
		// the next; the "N" format gives a name without dashes.
		string dir = Path.Combine(Path.GetTempPath(), "slayin-tests", Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		settings = new Settings { prefs = Path.Combine(dir, "prefs.json"), googlePlay = Path.Combine(dir, "googleplay.json"), scores = Path.Combine(dir, "scores.json"), player = player, friends = new[] { "Alice", "Bob" }, port = 0, seed = seed };
		// Every logged line lands in `events`, which `saw` and the tests' music and error checks
		// read.
		Engine.log = events.Add;
		// A direction held at the end of a former test would otherwise move the hero from the
		// first frame.
		Input.horizontal = 0;
		Engine.reset();	// as in a new process: the former run's objects are not told of the unpause
		Game.pause = false;
		Game.isBossRush = Game.isAdvanced = Game.showFinalText = false;
		// The field is private, hence reflection; a former test would otherwise leave its last
		// scene here.
		typeof(ScreenManager).GetField("prevScene", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, ScreenManager.TITLE);
	}

	// Starts on the title screen; `prefs` are set before, as a former run would have left them.
	public Play start(Action prefs = null) {
		// as in a new process, the former run's title no longer listens for the sign-in (Engine.reset calls no OnDestroy)
		typeof(GooglePlayConnection).GetField("ActionConnectionResultReceived", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, (Action<GooglePlayConnectionResult>)delegate { });
		PlayerPrefs.open(settings.prefs);
		if (prefs != null) prefs();
		// Saved before Host.start, so what `prefs` set is on disk when the game starts.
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

	public static PlayerControl hero { get { return Game.playerControl(); } }
	public static PlayerModel model { get { return GameModel.GetInstance().player; } }

	// A run as a player starts it, in `mode` with `name` (all heroes and modes unlocked), signed in as `player` when
	// given; Normal starts from `level` - 1, as a run past level 1 levels up once at its start.
	public static Play game(string name, int level = 1, Action prefs = null, string mode = "Normal", string player = null) {
		Play p = new Play(player).start(() => {
			PlayerPrefs.SetString("characters", "111111");
			PlayerPrefs.SetString("mode", "111");
			PlayerPrefs.SetInt("firstSign", 1);
			// Runs after the unlocks, so a test's own prefs can override them.
			if (prefs != null) prefs();
		}).run("wait 2");
		if (player != null) p.run("click main/btnSignin", "wait 61");
		p.run("click main/btnStart", "wait 1", "click select_mode/btn" + mode, "wait 2");
		// Only Normal uses it, after the mode is picked and before the hero is: level 6 gives 5,
		// and levels 0, 1 and 2 all give 1.
		if (mode == "Normal") Game.levelForRestart = Math.Max(1, level - 1);
		return p.run("click charselect/" + name, "click charselect/" + name, "wait 1", "touch", "wait 2", level > 2 || mode != "Normal" ? "wait 40" : "wait 1");
	}

	public static bool active(string name) {
		return GameObject.Find(name) != null;
	}

	public static string art(string name) {
		return GameObject.Find(name).GetComponent<tk2dBaseSprite>().CurrentSprite;
	}
}
