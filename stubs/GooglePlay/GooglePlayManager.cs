// Stand-in for the Google Play plug-in "Android Native / Google Mobile Social" (Stan's Assets): players, achievements, leaderboards and a cloud slot kept in a local file; see README.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine;

public enum GP_GamesStatusCodes { STATUS_OK = 0 }

public class GooglePlayResult {
	public GP_GamesStatusCodes response;

	public bool IsSucceeded { get { return response == GP_GamesStatusCodes.STATUS_OK; } }
}

public class GP_GamesResult : GooglePlayResult {
	public string achievementId;
}

public class GooglePlayerTemplate {
	public string playerId;
	public string name;

	public GooglePlayerTemplate(string name) {
		playerId = "p_" + name;
		this.name = name;
	}
}

public class GooglePlayManager : SA_Singleton<GooglePlayManager> {
	class Record {
		public List<string> achievements = new List<string>();
		public Dictionary<string, long> scores = new Dictionary<string, long>();
		public string cloud;
	}

	static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true, WriteIndented = true, Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
	static Dictionary<string, Record> store = new Dictionary<string, Record>();

	public static event Action<GP_GamesResult> ActionAchievementUpdated = delegate {};
	public static event Action<GooglePlayResult> ActionFriendsListLoaded = delegate {};

	public GooglePlayerTemplate player;
	public List<GooglePlayerTemplate> players = new List<GooglePlayerTemplate>();
	public List<string> friendsList = new List<string>();

	internal static void load(string path) {
		store = path != null && File.Exists(path)
			? JsonSerializer.Deserialize<Dictionary<string, Record>>(File.ReadAllText(path), options)
			: new Dictionary<string, Record>();
	}

	Record record() {
		Record r;
		if (!store.TryGetValue(player.playerId, out r)) {
			store[player.playerId] = r = new Record();
		}
		return r;
	}

	void write() {
		if (GooglePlayConnection.storePath != null) {
			File.WriteAllText(GooglePlayConnection.storePath, JsonSerializer.Serialize(store, options));
		}
	}

	internal void signIn(string name, string[] friends) {
		player = new GooglePlayerTemplate(name);
		players = new List<GooglePlayerTemplate> { player };
		friendsList = new List<string>();
		foreach (string f in friends) {
			GooglePlayerTemplate t = new GooglePlayerTemplate(f);
			players.Add(t);
			friendsList.Add(t.playerId);
		}
	}

	public GooglePlayerTemplate GetPlayerById(string id) {
		return players.Find(p => p.playerId == id);
	}

	/// <summary>
	/// The plug-in loads connected players from Google Play; this stub always reports success one
	/// frame later, with the friends fixed at signIn.
	/// </summary>
	public void LoadConnectedPlayers() {
		Engine.nextFrame(() => ActionFriendsListLoaded(new GooglePlayResult()));
	}

	public void UnlockAchievementById(string id) {
		if (!record().achievements.Contains(id)) {
			record().achievements.Add(id);
			write();
		}
		Engine.log("achievement: " + id);
		GP_GamesResult result = new GP_GamesResult();
		result.achievementId = id;
		ActionAchievementUpdated(result);
	}

	public void SubmitScoreById(string id, long score) {
		long best;
		if (!record().scores.TryGetValue(id, out best) || score > best) {
			record().scores[id] = score;
			write();
		}
		Engine.log("score: " + id + " " + score);
	}

	/// <summary>
	/// The plug-in opens Google Play's achievements screen; this stub only logs the unlocked ids,
	/// or "achievements: none".
	/// </summary>
	public void ShowAchievementsUI() {
		foreach (string id in record().achievements) {
			Engine.log("achieved: " + id);
		}
		if (record().achievements.Count == 0) {
			Engine.log("achievements: none");
		}
	}

	/// <summary>
	/// The plug-in opens the leaderboards screen; this stub only logs the best score kept for each
	/// id, or "leaderboards: none".
	/// </summary>
	public void ShowLeaderBoardsUI() {
		foreach (KeyValuePair<string, long> s in record().scores) {
			Engine.log("leaderboard: " + s.Key + " " + s.Value);
		}
		if (record().scores.Count == 0) {
			Engine.log("leaderboards: none");
		}
	}

	// the cloud-save slot of the signed-in player (null when none)
	public void SaveCloudData(string data) {
		record().cloud = data;
		write();
		Engine.log("cloud: saved");
	}

	public string LoadCloudData() {
		return record().cloud;
	}
}
