/*
 * Drives the game through Play sessions, each started as a named player, by running frames and
 * clicks, then checks the sign-in state, PlayerPrefs, the session's logged events and the score
 * server's rows. The upload and scores helpers send WWW requests to ServerManager.SERVER directly,
 * standing in for other players' phones; because WWW answers in its constructor, each result is
 * ready on return. Two sessions share data by copying settings, scores or googlePlay, from one
 * Play to the next, so the second finds the first's server rows or cloud save. Assertions read
 * static state, GameModel.GetInstance, GooglePlayConnection.state and PlayerPrefs, after the
 * frames have run.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;
using Xunit;

// Sign-in, the score server, achievements and leaderboards, cloud save and ads, on their stand-ins (billing: TavernTests).
public class OnlineTests {
	/// <summary>
	/// Looked up through GetInstance on each use, not kept in a field, so it is read at the moment
	/// of the assertion.
	/// </summary>
	static GameModel game { get { return GameModel.GetInstance(); } }
	/// <summary>
	/// Any connection state other than STATE_CONNECTED counts as signed out.
	/// </summary>
	static bool signedIn { get { return GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED; } }

	// an upload as ServerManager.save makes it (no grave items), from another phone
	static WWW upload(int score, int type, int level, string hash = null, string id = "p_Player") {
		// The fields are joined without separators: id "p_Player", score 1500, type 3 and level 7
		// give "p_Player15003-4-4-47".
		string row = id + score + type + "-4-4-4" + level;
		// The hash is lowercase hex MD5 of the row followed by HST_KEY; a hash passed in replaces
		// it, which is how a rejected upload is made.
		hash = hash ?? Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(row + ServerManager.HST_KEY))).ToLowerInvariant();
		// The three grave fields are sent as -4 and must match the "-4-4-4" hashed in the row.
		return new WWW(ServerManager.SERVER + "upload_score.php?&gamecenter_name=" + id + "&highscore=" + score + "&character_type=" + type + "&GraveA=-4&GraveB=-4&GraveC=-4&player_level=" + level + "&hash=" + hash);
	}

	// the friends' best scores, as their own phones sent them
	static Play withFriends(Play p) {
		// Both rows go up before the session runs its frames, so the friends list it loads later
		// includes them.
		upload(1000, 0, 5, null, "p_Alice");
		upload(2000, 1, 10, null, "p_Bob");
		return p;
	}

	/// <summary>
	/// Ids are joined by '|'; the body is returned as sent, with one pipe-separated row per known
	/// id, and an unknown id adds nothing.
	/// </summary>
	static string scores(string ids) {
		return new WWW(ServerManager.SERVER + "get_score.php?&gamecenter_names=" + ids).text;
	}

	[Fact]
	public void TitleSignsInAfterASecondAndRemembersItUntilSignedOut() {
		// The checks bracket the sign-in: not connected after 61 frames of the title, connected
		// one frame later.
		Play p = withFriends(new Play("Player").start()).run("wait 61");
		Assert.False(signedIn);
		p.run("wait 1");
		Assert.True(p.saw("signed in: Player"));
		Assert.True(Play.active("main/btnSignout") && !Play.active("main/btnSignin"));
		p.run("wait 2");
		Assert.True(game.friendsLoaded);
		// The signin pref follows the button: 1 after signing in, 0 after signing out, and a
		// restart with 0 stays signed out.
		Assert.Equal(1, PlayerPrefs.GetInt("signin"));
		p.run("click main/btnSignout");
		Assert.False(signedIn);
		Assert.Equal(0, PlayerPrefs.GetInt("signin"));
		Assert.True(Play.active("main/btnSignin") && !Play.active("main/btnSignout"));
		p.start().run("wait 120");
		Assert.False(signedIn);
		p.run("click main/btnSignin", "wait 61");
		Assert.True(signedIn);
		p.start().run("wait 62");
		Assert.True(signedIn);
	}

	[Fact]
	public void FriendsComeSortedWithTheOwnRowAndANewBestIsUploadedWithItsHash() {
		Game.player = "knight";
		Game.level = 1;
		Play p = withFriends(new Play("Player").start(() => PlayerPrefs.SetInt("score", 300)));
		// This row, 1500 as archer at level 7, beats the local score of 300, so after loading, the
		// friends list sorts it between Bob and Alice and its values are copied into the prefs.
		Assert.Null(upload(1500, 3, 7).error);
		p.run("wait 64");
		Assert.Equal(new[] { "Bob 2000 wizard", "Player 1500 archer", "Alice 1000 knight" }, game.friends.ConvertAll(f => f.ToString()));
		Assert.True(game.friends[1].isPlayer);
		Assert.Equal(new object[] { 1500, "archer", 7 }, new object[] { PrefsManager.getScore(), PrefsManager.getScorePlayer(), PrefsManager.getLevel() });
		PrefsManager.saveScore(2500);
		Assert.True(p.saw("server: kept p_Player 2500"));
		Assert.Equal("Player 2500 knight", game.friends[0].ToString());
		// A wrong hash gets a 403, and the next query shows the row still at 2500.
		Assert.StartsWith("403", upload(9999, 0, 1, "0123").error);
		Assert.Equal("p_Player|2500|0|-4|-4|-4|1", scores("p_Player|p_Nobody"));
	}

	// Alice, signed in, buys a grave piece and her row goes up with it; the player finds the graveyard empty signed out,
	// signs in with its achievements button and sees the friends' graves, best first; Escape goes back to the title.
	[Fact]
	public void GraveyardShowsTheFriendsGravesOnceSignedInAndEscapeGoesBack() {
		Play alice = new Play("Alice").start(() => PlayerPrefs.SetInt("FAME_POINTS", 800)).run("wait 64", "click main/btnTavern", "wait 2", "click tavern/gravedigger", "wait 2", "click item9", "click btnEquip");
		upload(2000, 1, 10, null, "p_Bob");
		Play p = new Play("Player");
		// Shares Alice's server rows, including her bought grave piece, with this session.
		p.settings.scores = alice.settings.scores;
		// With firstSign at 1, the title does not sign in by itself, so the graveyard is first
		// seen signed out.
		p.start(() => PlayerPrefs.SetInt("firstSign", 1)).run("wait 2", "click main/btnGraveyard", "wait 2");
		Assert.False(Play.active("grave1"));
		p.run("click graveyard/btnAchievements", "wait 3");
		Assert.True(p.saw("achievements: none"));
		Assert.Equal(new[] { "Bob", "2000", "portrait_wizard", "Alice", "0", "tavern_icon_grave_top03", "grave_base_default" },
			new[] { p.text("grave1/lblName"), p.text("grave1/lblScore"), Play.art("grave1/hero"), p.text("grave2/lblName"), p.text("grave2/lblScore"), Play.art("grave2/grave_top"), Play.art("grave2/grave_base") });
		p.run("key Escape", "wait 2");
		Assert.Equal("titleScreen", Application.loadedLevelName);
	}

	[Fact]
	public void ALowerOwnRowDoesNotLowerTheBestScore() {
		new Play("Player").start(() => { PlayerPrefs.SetInt("score", 5000); PlayerPrefs.SetString("score_player", "ninja"); });
		upload(1500, 3, 7);
		// The session is not kept, so the frames are run through Host.command directly.
		Host.command("wait 64");
		// The friends row shows the server's 1500, while the stored best stays 5000 as ninja.
		Assert.Equal(1500, game.friends.Find(f => f.isPlayer).score);
		Assert.Equal(5000, PrefsManager.getScore());
		Assert.Equal("ninja", PrefsManager.getScorePlayer());
	}

	[Fact]
	public void AchievementsReachedSignedOutAreSentOnceSignedInAndOnlyOnce() {
		Play p = new Play("Player").start(() => PlayerPrefs.SetInt("firstSign", 1)).run("wait 62");
		Assert.False(signedIn);
		game.achievement.unlockChar(1);
		game.achievement.unlockChar(2);
		Assert.False(p.saw("achievement: ACHIEVEMENT_ID_WARLOCK"));
		p.run("click main/btnSignin", "wait 61");
		// Assert.Single shows each achievement reached while signed out is sent exactly once;
		// after the restart neither is sent again.
		Assert.Single(p.events, "achievement: ACHIEVEMENT_ID_WARLOCK");
		Assert.Single(p.events, "achievement: ACHIEVEMENT_ID_DAGGERS_DRAWN");
		p.start().run("wait 62");
		Assert.True(signedIn);
		Assert.Single(p.events, "achievement: ACHIEVEMENT_ID_WARLOCK");
	}

	[Fact]
	public void BossRushTimeGoesToItsLeaderboardInMillisecondsAndNothingIsSentSignedOut() {
		Play p = new Play("Player").start(() => PlayerPrefs.SetInt("firstSign", 1)).run("wait 2");
		game.achievement.sendScore(1200);
		game.achievement.sendTime(600);
		// Signed out, neither call logs a score.
		Assert.DoesNotContain(p.events, e => e.StartsWith("score: "));
		p.run("click main/btnSignin", "wait 61");
		game.achievement.sendTime(600);
		// Only the time call made after sign-in is sent: 600 passed in is posted as 10000.
		Assert.Equal(new[] { "score: LEADERBOARD_ID_BEST_TIME_IN_BOSS_RUSH 10000" }, p.events.FindAll(e => e.StartsWith("score: ")));
	}

	// A run signed in: the prefs go to the cloud at its start; at the fall no ad is offered, the dragon scale's continue
	// is (declined here), and the game over sends the score to the hero's and the overall leaderboard.
	[Fact]
	public void ARunSavesToTheCloudAndItsFallTakesTheNoAdPathsToTheLeaderboards() {
		Play p = new Play("Player").start(() => PlayerPrefs.SetInt("dragon_scale", 1)).run("wait 62", "click main/btnStart", "wait 1",
			"click select_mode/btnNormal", "wait 2", "click charselect/knight", "click charselect/knight", "wait 1", "touch", "wait 2");
		Assert.True(p.saw("cloud: saved"));
		game.player.debitOrb(2);
		// Runs up to 20000 frames until the fallen hero's continue popup appears.
		for (int i = 0; i < 20000 && GameObject.Find("continue_popup") == null; i++) Engine.step();
		Assert.Equal("2", p.text("continue_popup/lblOrbs"));
		p.run("click continue_popup/btnNo", "wait 1");
		int score = game.player.getScore();
		Assert.NotNull(GameObject.Find("gameover_popup"));
		// Order matters: the overall board comes before the knight's.
		Assert.Equal(new[] { "score: LEADERBOARD_ID_HIGHSCORE_ALL " + score, "score: LEADERBOARD_ID_HIGHSCORE_KNIGHT " + score }, p.events.FindAll(e => e.StartsWith("score: ")));
		Assert.DoesNotContain(p.events, e => e.StartsWith("ad: Continue"));
	}

	[Fact]
	public void CountedAchievementsUnlockAtTheirCounts() {
		string[] counted = { "ACHIEVEMENT_ID_TREASURE_HUNTER", "ACHIEVEMENT_ID_STUBBORN", "ACHIEVEMENT_ID_FAST_FOOD_JUNKIE" };
		Play p = new Play("Player").start(() => {
			// Each counter starts one short: the three counted ones at 99 reach their goal on the
			// first round's call, and ROCKEFELLER at 9990 reaches 9995 and then 10000, so it
			// unlocks only when i is 1.
			foreach (string k in counted) PlayerPrefs.SetInt(k, 99);
			PlayerPrefs.SetInt("ACHIEVEMENT_ID_ROCKEFELLER", 9990);
		}).run("wait 62");
		for (int i = 0; i < 2; i++) {
			game.achievement.openChest();
			game.achievement.die();
			game.achievement.eatMeat();
			game.achievement.spentGold(5);
			Assert.Equal(i == 1, p.saw("achievement: ACHIEVEMENT_ID_ROCKEFELLER"));
		}
		foreach (string id in counted) Assert.Single(p.events, "achievement: " + id);
	}

	[Fact]
	public void SigningInOnFreshPrefsRestoresTheCloudSaveAndReloadsTheTitle() {
		Play first = new Play("Player").start(() => {
			PlayerPrefs.SetInt("FAME_POINTS", 700);
			PlayerPrefs.SetString("characters", "110100");
			PlayerPrefs.SetInt("item2_1", 1);
			PlayerPrefs.SetString("quest1", "[1,-1,-1,-1,-1]");
			PlayerPrefs.SetInt("score", 4200);
		}).run("wait 62");
		// The cloud save made here is read by the next session through the shared googlePlay
		// settings.
		LoadSaveManager.save();	// as a run's start does (GUIManager)
		Play p = new Play("Player");
		p.settings.googlePlay = first.settings.googlePlay;
		p.start().run("wait 62");
		// Restoring the cloud save reloads the title, giving two title scene events; 62 more
		// frames add no third.
		Assert.Equal(2, p.events.FindAll(e => e == "scene: titleScreen").Count);
		Assert.Equal(new object[] { 700, "110100", "[1,-1,-1,-1,-1]", 4200 }, new object[] { PrefsManager.getFamePoints(), PrefsManager.getCharacters(), PlayerPrefs.GetString("quest1"), PrefsManager.getScore() });
		Assert.True(game.tavern.getItemById(1, "2").sold);
		p.run("wait 62");
		Assert.Equal(2, p.events.FindAll(e => e == "scene: titleScreen").Count);
	}

	[Fact]
	public void ACloudSaveDoesNotReplacePrefsSavedOnThisPhone() {
		Play first = new Play("Player").start(() => PlayerPrefs.SetInt("FAME_POINTS", 700)).run("wait 62");
		LoadSaveManager.save();
		Play p = new Play("Player");
		p.settings.googlePlay = first.settings.googlePlay;
		// Calling getData in setup means prefs already exist on this phone, so the cloud's 700
		// fame points are not restored and the title loads only once.
		p.start(() => PrefsManager.getData()).run("wait 63");
		Assert.Equal(0, PrefsManager.getFamePoints());
		Assert.Single(p.events, "scene: titleScreen");
	}
}
