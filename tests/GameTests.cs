// The character select and the run, played through the example as a player would: the title's Start and Normal,
// a hero chosen, a touch to start, then hold/jump (Input as the host sets it) and frames.
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class GameTests {
	// Walks back and forth (turning every 4 s), pressing jump every `jumpEvery` frames, until `done` or `frames` pass.
	static int patrol(int frames, int jumpEvery, Func<bool> done) {
		int i = 0;
		// done is checked before each frame, so the return is the number of frames stepped, and
		// equals `frames` only when done never held.
		for (; i < frames && !done(); i++) {
			// 240 frames a leg is 4 s at 60 frames a second: frames 0-239 hold left (-1), 240-479
			// right, and so on.
			if (i % 240 == 0) Input.horizontal = i / 240 % 2 == 0 ? -1 : 1;
			// jumpEvery 0 never jumps.
			if (jumpEvery > 0 && i % jumpEvery == 0) Input.pressJump();
			Engine.step();
		}
		return i;
	}

	static bool slain(string by) {
		return UnityEngine.Object.FindObjectsOfType<EnemyBehaviour>().Any(e => !e.isAlive() && e.defeatBy != null && e.defeatBy.StartsWith(by));
	}

	[Fact]
	public void CharacterSelectShowsHeroesWarnsOfLockedOnesExplainsAndStartsTheRun() {
		Play p = new Play().start(() => PlayerPrefs.SetString("locale", "fr"));
		// A first pass reaches the select and leaves it with Escape, to show Escape goes back to
		// the title.
		p.run("wait 2", "click main/btnStart", "wait 1", "click select_mode/btnNormal", "wait 2", "key Escape", "wait 1");
		Assert.Equal("titleScreen", Application.loadedLevelName);
		p.run("click main/btnStart", "wait 1", "click select_mode/btnNormal", "wait 2", "click charselect/wizard");
		// One click on a locked hero shows its locked art, the warning and its quest.
		Assert.Equal("char_select_bg_wizard_locked", art("charselect/char_info"));
		Assert.True(GameObject.Find("charselect/txtWarn").renderer.enabled);
		Assert.Equal(GameModel.GetInstance().quest.getCharQuest("wizard").getText(), p.text("charselect/questspanel/quest1/lblText"));
		// A second click on a locked hero does not open its help.
		p.run("click charselect/wizard", "wait 1");
		Assert.False(active("help"));
		// A free hero needs two clicks before its help opens; the text follows the French locale
		// set at start.
		p.run("click charselect/knight", "click charselect/knight", "wait 1");
		Assert.Equal("Comment jouer : Chevalier", p.text("help/title"));
		p.run("key Escape", "wait 1");
		Assert.True(active("charselect") && !active("help"));
		p.run("click charselect/knight", "wait 1", "touch 20 620", "wait 1");
		Assert.True(active("help"));
		p.run("touch", "wait 1");
		Assert.Equal("gamescene", Application.loadedLevelName);
		Assert.Equal("knight", Game.player);
		Assert.Equal(1, Game.level);
	}

	[Theory]
	[InlineData("knight")]
	[InlineData("wizard")]
	[InlineData("knave")]
	[InlineData("archer")]
	[InlineData("tamer")]
	[InlineData("ninja")]
	public void EachHeroWalksJumpsSlaysGathersGoldAndLevelsUp(string name) {
		Play p = game(name);
		Transform t = hero.transform;
		float x = t.position.x;
		p.run("hold right", "wait 20");
		// localScale.x is the facing: 1 right, -1 left.
		Assert.True(t.position.x > x && t.localScale.x == 1);
		x = t.position.x;
		p.run("hold left", "wait 20");
		Assert.True(t.position.x < x && t.localScale.x == -1);

		// jump (the ninja's second press leaps from his dash; the wizard and archer attack instead)
		p.run("jump", name == "ninja" ? "jump" : "wait 1");
		float top = 0;
		bool armed = false;
		// 70 frames cover the whole jump; the peak is kept, and a first child seen active counts
		// as an attack.
		for (int i = 0; i < 70; i++) {
			top = Math.Max(top, t.position.y);
			armed |= GameObject.Find(name).transform.GetChild(0).gameObject.activeSelf;
			p.run("wait 1");
		}
		// The wizard and archer attack on a jump, so only that is checked for them; the rest must
		// rise above 1 and land below 0.35.
		if (name == "wizard" || name == "archer") Assert.True(armed);
		else Assert.True(top > 1 && t.position.y < 0.35f && !hero.isJump());

		int gold = int.Parse(p.text("player_gold")), combo = 0, goldUp = 0;
		float meter = 0, multiplier = 1;
		bool countdown = true;	// each slain monster takes one off the 9 that level 1 asks for, several in a frame too
		string next = null;
		bool mounted = false, flash = false;
		patrol(3000, 25, () => {
			combo = Math.Max(combo, PlayerManager.Instance.slayin);
			meter = Math.Max(meter, GameObject.Find("slain_meter").transform.localScale.x);
			multiplier = Math.Max(multiplier, model.scoreMultiplier);
			goldUp = Math.Max(goldUp, int.Parse(p.text("player_gold")) - gold);
			// The counter shows the kills still needed in three digits: after 4 of the 9, "005".
			// Only checked at level 1.
			countdown &= Game.level > 1 || p.text("player_level_requriment") == (9 - model.enemyKills).ToString().PadLeft(3, '0');
			// The first reading at level 2 must be "009" again.
			if (Game.level == 2 && next == null) next = p.text("player_level_requriment");
			mounted |= name == "tamer" && ((TamerControl)hero).mounted;
			flash |= active("level_up");
			// Stops only once the level-up flash is over, so the checks after it do not race the
			// flash.
			return Game.level > 1 && goldUp > 0 && !active("level_up");
		});
		Assert.True(Game.level > 1);
		Assert.Equal(Game.level.ToString(), p.text("player_level"));
		Assert.True(flash && p.saw("sound: levelUp"));
		Assert.True(countdown);
		Assert.Equal("009", next);
		Assert.True(combo > 1 && meter > 0 && multiplier > 1);
		// 9 kills at 4 points each is the floor asserted for the score.
		Assert.True(model.getScore() >= 9 * 4 && p.text("player_score") == model.getScore().ToString());
		Assert.True(goldUp > 0 && p.saw("sound: coinPickup"));
		Assert.Equal(name == "tamer", mounted);
		Assert.Equal("bg_level00", art("bg"));
	}

	// The shots: the wizard's fire spell and the archer's arrow once bought, the ninja's shuriken from the start
	[Theory]
	[InlineData("wizard", WizardControl.SPELL_FIRE, 1, 100, "spell")]
	[InlineData("archer", ArcherControl.ARROW, 3, 8, "arrow")]
	[InlineData("ninja", 0, 1, 25, "ninjaspell")]
	public void ShotsFlyAndSlay(string name, int item, int level, int jumpEvery, string shot) {
		game(name, level);
		// Item 0 means nothing to buy: the ninja throws from the start.
		if (item > 0) hero.buy(GameModel.GetInstance().store.getItemById(item));
		GameObject first = null;
		float from = 0;
		bool flew = false;
		patrol(3000, jumpEvery, () => {
			if (first == null) {
				first = UnityEngine.Object.FindObjectsOfType<ShotBehaviour>().Select(b => b.gameObject).FirstOrDefault(g => g.name.StartsWith(shot));
				// The first shot's spawn x is kept; it has flown once more than 0.5 units from
				// there.
				if (first != null) from = first.transform.position.x;
			} else flew |= Math.Abs(first.transform.position.x - from) > 0.5f;
			return flew && slain(shot);
		});
		Assert.True(flew && slain(shot));
	}

	// Each kind comes at a level its spawner allows, moves and hurts the tamer who stays under it (the others are taken away)
	[Theory]
	[InlineData("e_spooky", 3)]
	[InlineData("e_grave", 8)]
	[InlineData("e_spikewall", 12)]
	[InlineData("e_couatl", 15)]
	[InlineData("e_ghost", 22)]
	[InlineData("e_zombie", 25)]
	[InlineData("e_tenton", 27)]
	[InlineData("e_pot", 32)]
	[InlineData("e_nightmare", 63)]
	[InlineData("e_slime4", 74)]
	[InlineData("e_phantom", 84)]
	public void MonstersComeMoveAndHurt(string kind, int level) {
		game("tamer", level);
		Assert.Equal(level, Game.level);
		GameObject m = null;
		Vector3 at = Vector3.zero;
		bool moved = false;
		int health = hero.life + hero.armorLife;
		// Runs until the first loss of armour or life, or 3000 frames.
		for (int i = 0; i < 3000 && hero.life + hero.armorLife == health; i++) {
			foreach (EnemyBehaviour e in UnityEngine.Object.FindObjectsOfType<EnemyBehaviour>()) {
				// Every other monster is removed each frame, and each removal is also reported to
				// EnemyManager.
				if (e.tag == kind) continue;
				UnityEngine.Object.Destroy(e.gameObject);
				EnemyManager.Instance.decreaseEnemy();
			}
			if (m == null && GameObject.FindGameObjectsWithTag(kind).Length > 0) at = (m = GameObject.FindGameObjectsWithTag(kind)[0]).transform.position;
			if (m != null) {
				float dx = m.transform.position.x - hero.transform.position.x;
				// Steers toward the monster and stands still within 0.2 units, so the hero stays
				// under it.
				Input.horizontal = Math.Abs(dx) < 0.2f ? 0 : Math.Sign(dx);
				moved |= m.transform.position != at;
			}
			Engine.step();
		}
		Assert.True(moved);
		Assert.True(hero.life + hero.armorLife < health);
	}

	[Theory]
	[InlineData("popup/btnRestart_lg", "characterSelect")]
	[InlineData("popup/btnExit_lg", "titleScreen")]
	public void PauseShowsQuestsResumesAndLeavesOnConfirm(string button, string scene) {
		Play p = game("knight");
		p.run("wait 20", "click buttons/pause_btn", "wait 1");
		float x = hero.transform.position.x;
		// The hero's x not changing over 30 frames shows the pause holds.
		p.run("wait 30");
		Assert.True(Game.pause && hero.transform.position.x == x);
		Assert.Equal(GameModel.GetInstance().quest.getGlobalQuest().getText(), p.text("pause_popup/questspanel/quest2/lblText"));
		p.run("click pause_popup/popup/btnResume", "wait 5");
		Assert.True(!Game.pause && !active("pause_popup") && hero.transform.position.x != x);
		p.run("key Escape", "wait 1");
		Assert.True(Game.pause && active("pause_popup"));
		p.run("key Escape", "wait 1");
		Assert.False(Game.pause);
		// The third Escape pauses again; inside the confirm, Escape goes back to the popup.
		p.run("key Escape", "wait 1", "click pause_popup/" + button);
		Assert.True(active("pause_popup/confirm") && !active("pause_popup/popup"));
		p.run("key Escape", "wait 1");
		Assert.True(active("pause_popup/popup") && !active("pause_popup/confirm"));
		p.run("click pause_popup/" + button, "click pause_popup/confirm/btnYes", "wait 1");
		Assert.Equal(scene, Application.loadedLevelName);
		Assert.False(Game.pause);
	}

	// The wizard slays slimes in quick succession (a quest), then stops fighting and falls.
	[Fact]
	public void GameOverShowsTheGhostSavesTheScoreAndRewardsQuests() {
		// The stored best of 3 is low enough that the run's score must beat it.
		Play p = game("wizard", 1, () => { PlayerPrefs.SetString("ACTIVE_QUESTS", "39,9,84"); PlayerPrefs.SetInt("score", 3); });
		patrol(3000, 25, () => GameModel.GetInstance().quest.getGlobalQuest().isCompleteInGame());
		Assert.True(GameModel.GetInstance().quest.getGlobalQuest().isCompleteInGame() && model.getScore() > 3);
		// With no jumps the hero is left to fall; done once he is inactive.
		patrol(6000, 0, () => !hero.gameObject.activeSelf);
		Assert.False(hero.gameObject.activeSelf);
		Transform ghost = GameObject.Find("effects/ghost").transform;
		p.run("wait 60");
		Assert.True(ghost.position.y > -1 && active("gameover_popup") && p.saw("music: gameOver"));
		// Both equal the run's score, since it beat the stored 3.
		Assert.Equal(model.getScore(), PlayerPrefs.GetInt("lastscore"));
		Assert.Equal(model.getScore(), PlayerPrefs.GetInt("score"));
		// 3100 frames pass before the quest panel replaces the game-over label.
		p.run("wait 3100");
		Assert.True(active("gameover_popup/questspanel") && !active("gameover_popup/lblGameOver"));
		p.run("touch");
		p.run("wait 300");
		Assert.Equal(50, PlayerPrefs.GetInt("FAME_POINTS"));
		Assert.Equal("50", p.text("gameover_popup/lblFamePoints"));
		// The completed global quest 9 is replaced by another.
		Assert.NotEqual(9, GameModel.GetInstance().quest.getGlobalQuest().id);
		Assert.True(active("gameover_popup/confirm"));
		p.run("click gameover_popup/confirm", "wait 1");
		Assert.Equal("titleScreen", Application.loadedLevelName);
	}

	// Jumps count for "jump 50 times", quick kills finish "defeat 3 slimes in quick succession" with its notification.
	[Fact]
	public void QuestsAdvanceInPlayAndACompletedTierIsNotified() {
		Play p = game("knight", 1, () => PlayerPrefs.SetString("ACTIVE_QUESTS", "39,9,71"));
		p.run("jump", "wait 60", "jump", "wait 60");
		patrol(2000, 0, () => GameModel.GetInstance().quest.getGlobalQuest().isCompleteInGame());
		Assert.True(active("quest_notification"));
		Assert.Equal("notification_quest_global", art("quest_notification"));
		p.run("wait 150");
		Assert.False(active("quest_notification"));
		while (active("level_up")) p.run("wait 1");	// the pause button waits for a level-up the slimes brought
		p.run("click buttons/pause_btn", "wait 1");
		Assert.Equal("2/50", p.text("pause_popup/questspanel/quest1/lblProgress"));
		Assert.True(GameObject.Find("pause_popup/questspanel/quest2/done").renderer.enabled);
	}

	// Quest rules, as the run's foes report their end: each step "tag spell weapon frames" is a foe of that tag ("fly":
	// a flying one) hit by that weapon under that spell (18: held by a Whisper) that many frames after the step before;
	// the quest's tier is done from step `done` on.
	[Theory]
	[InlineData("wizard", "39,9,73", 9, "e_slime 0 a 0,e_slime 0 b 90,e_slime 0 c 30,e_slime 0 d 30", 3)]	// a kill after a pause starts a chain
	[InlineData("ninja", "39,9,176", 176, "e_slime 0 a 0,fly 0 b 30", 1)]	// a ground foe after a pause, a flying one within the second
	[InlineData("wizard", "39,9,82", 82, "fly 13 s1 0,e_slime 13 s2 10,fly 0 a 10,e_slime 13 s2 10,fly 13 s2 10", 4)]	// both by one Fire Column
	[InlineData("wizard", "39,9,87", 87, "e_slime 18 w1 0,e_slime 18 w2 10,e_slime 18 w2 0", 2)]	// held by one Whisper
	public void QuestsCountOnlyWhatTheirTextsAskFor(string name, string quests, int id, string steps, int done) {
		game(name, 41, () => PlayerPrefs.SetString("ACTIVE_QUESTS", quests));
		string[] all = steps.Split(',');
		Func<string, EnemyBehaviour[]> foes = tag => UnityEngine.Object.FindObjectsOfType<EnemyBehaviour>().Where(e => e.isAlive() && !e.frozen && (tag == "fly" ? EnemyStatic.isFly(e.tag) : e.tag == tag)).ToArray();
		Func<string, bool> few = tag => foes(tag).Length < all.Count(s => s.StartsWith(tag + " "));
		// Waits, up to 1200 frames, until there are enough live unfrozen foes of each tag for
		// every step that names it.
		for (int i = 0; i < 1200 && (few("fly") || few("e_slime")); i++) Engine.step();
		for (int i = 0; i < all.Length; i++) {
			string[] f = all[i].Split(' ');
			// f holds tag, spell, weapon and the frames to wait before this step.
			for (int n = int.Parse(f[3]); n > 0; n--) Engine.step();
			EnemyBehaviour e = foes(f[0])[0];
			e.affectedSpell = int.Parse(f[1]);
			e.defeatBy = f[2];
			// Spell 18 holds the foe instead of hitting it.
			if (e.affectedSpell == WizardControl.SPELL_WHISPER) e.froze(); else e.getDamage(null);
			// The tier turns done exactly at step `done`: in the first row b, after a 90-frame
			// pause, starts a chain that c and d make three, at index 3.
			Assert.Equal(i >= done, GameModel.GetInstance().quest.getItemById(id).isCompleteInGame());
		}
	}

	// Past a boss level the run goes on: the next background, the merchant and the boss chest, spookies among the slimes.
	[Fact]
	public void AfterATenthLevelComeTheNextBackgroundTheMerchantAChestAndSpookies() {
		Play p = game("knight", 11);
		Assert.Equal(11, Game.level);
		Assert.Equal("bg_level01", art("bg"));
		Assert.NotNull(UnityEngine.Object.FindObjectOfType<MerchantControl>());
		Assert.NotNull(UnityEngine.Object.FindObjectOfType<ChestControl>());
		Assert.Empty(GameObject.FindGameObjectsWithTag("e_spooky"));
		// Spookies are absent at the start and must appear within 300 frames.
		p.run("wait 300");
		Assert.NotEmpty(GameObject.FindGameObjectsWithTag("e_spooky"));
	}

	// Hits take the armour first, its break shown while the run holds, and only then life.
	[Fact]
	public void HitsBreakTheArmourBeforeTheyTakeLife() {
		game("archer");
		bool broke = false, early = false;
		patrol(3000, 0, () => {
			broke |= active("breakArmor") && Game.pause;
			// early flags any life lost while armour was left.
			early |= hero.life < 100 && hero.armorLife > 0;
			return hero.life < 100;
		});
		Assert.True(broke && !early && hero.armorLife <= 0 && hero.life < 100);
	}

	// Finishing the last open quest tier of a hero counts for the hero's achievement (kept offline, not signed in).
	[Fact]
	public void TheLastOpenQuestOfAHeroUnlocksItsAchievement() {
		game("knight", 1, () => {
			PlayerPrefs.SetString("ACTIVE_QUESTS", "39,12,57");
			// Every quest record from 51 to 71 is done but 57, which stays open, so finishing it
			// completes the hero's set.
			for (int id = 51; id <= 71; id++) PlayerPrefs.SetString("quest" + id, id == 57 ? "[-1,1,1,-1,-1]" : "[1,1,1,1,1]");
		});
		patrol(3000, 0, () => Game.level > 1);
		Assert.Equal("notification_quest_knight", art("quest_notification"));
		Assert.Contains("ACHIEVEMENT_ID_ROYAL_KNIGHT", PlayerPrefs.GetString("offline_achivements"));
	}

	// With the dragon scale and two orbs, the fallen hero may pay them to play on.
	[Fact]
	public void TheDragonScaleOffersToContinueForOrbs() {
		Play p = game("archer", 1, () => PlayerPrefs.SetInt("dragon_scale", 1));
		model.debitOrb(2);
		patrol(3000, 0, () => !hero.gameObject.activeSelf);
		Assert.True(active("continue_popup") && Game.pause);
		Assert.Equal("2", p.text("continue_popup/lblCost"));
		p.run("click continue_popup/btnYes", "wait 5");
		Assert.True(hero.gameObject.activeSelf && hero.life == 100 && !Game.pause && !active("continue_popup") && !active("ghost"));
		// Paying the 2 orbs leaves none.
		Assert.Equal(0, model.getOrb());
	}
}
