// The run's other jobs, played through the example as a player would: the merchant's store, chests and their pickups,
// the dragon scale's continue, the eight bosses and the final text, advanced mode and boss rush. The bosses are fought
// through the game's own damage path (each blow is the hero weapon's getDamage, as WeaponHandler calls it, while the boss
// can be touched) with the hero kept unhurt by its own setInvincible: scripted dodging of eight bosses is impractical.
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class RunTests {
	static T[] all<T>() where T : UnityEngine.Object {
		return UnityEngine.Object.FindObjectsOfType<T>();
	}

	static string lastMusic(Play p) {
		// Throws when no music has been logged yet.
		return p.events.Last(e => e.StartsWith("music: "));
	}

	// Frames until `done`: the hero walks to `to` (default: the next unopened chest or pickup still on the ground); once
	// `hit` says so, every 10 frames each boss part that can be touched takes a blow of the hero's weapon.
	static int play(int frames, Func<bool> done, Func<bool> hit = null, Func<Transform> to = null) {
		Transform w = GameObject.Find(Game.player).transform.Find("weapon");
		int i = 0;
		// Returns the frames run; a result equal to `frames` means `done` never held.
		for (; i < frames && !done(); i++) {
			if (hit != null) {
				// Renewed on every frame of a fight, not once.
				hero.setInvincible();
				// `hit` is called last, so on every tenth frame and only while unpaused; fightBoss
				// counts those calls.
				if (i % 10 == 0 && !Game.pause && hit())
					foreach (EnemyBehaviour b in all<EnemyBehaviour>())
						if ((b is AbstractBossBehaviour || b is Boss5BodyBehaviour) && b.isAlive() && b.collider2D.enabled) b.getDamage(w);
			}
			// Coins come before chests; with neither left, `t` is null and the hero stands still.
			Transform t = to != null ? to() : all<CoinBehaviour>().Where(c => c.collider2D.enabled).Select(c => c.transform)
				.Concat(all<ChestControl>().Where(c => c.collider2D.enabled).Select(c => c.transform)).FirstOrDefault();
			float dx = t == null ? 0 : t.position.x - hero.transform.position.x;
			// A 0.1 dead zone keeps the hero from stepping back and forth over the target.
			Input.horizontal = Math.Abs(dx) < 0.1f ? 0 : Math.Sign(dx);
			Engine.step();
		}
		// Released, so no direction carries into the next `run`.
		Input.horizontal = 0;
		return i;
	}

	static void noErrors(Play p) {
		Assert.DoesNotContain(p.events, e => e.StartsWith("error:"));
	}

	[Fact]
	public void TheMerchantSellsTheNextWeaponArmourAndFoodForGoldAndTheRunGoesOn() {
		Play p = game("knight", 6);
		MerchantControl m = all<MerchantControl>().Single();
		play(600, () => Math.Abs(m.transform.position.x - hero.transform.position.x) < 1.2f, null, () => m.transform);
		p.run("jump");	// the store opens during the jump: jump still buys
		play(600, () => active("store_popup"), null, () => m.transform);
		Assert.True(Game.pause && GUIManager.isStoreOpened && p.saw("music: gameShop") && hero.isJump());
		Assert.Equal(new[] { "silver_sword", "thieves_dagger", "leather_armor", "soldout", "exit" },
			Enumerable.Range(0, 5).Select(i => art("store_popup/item" + i).Replace("merchant_slot_icon_", "")));
		Assert.Equal("Silver Sword", p.text("store_popup/lblName"));
		Assert.Equal("20", p.text("store_popup/lblCost"));
		// A "hold" and "hold none" pair is one press: two presses move from slot 0 to slot 2.
		p.run("hold right", "hold none", "hold right", "hold none");
		Assert.Equal("Leather Armor", p.text("store_popup/lblName"));
		Assert.Equal("80", p.text("store_popup/lblCost"));
		int gold = int.Parse(p.text("player_gold"));
		p.run("jump");
		Assert.Equal(GameModel.GetInstance().locale.textByKey("shop_cant_afford"), p.text("store_popup/lblDescription"));
		// `gold < 80` checks the premise; a refused buy keeps the gold and armour as they were.
		Assert.True(gold < 80 && p.text("player_gold") == gold + "" && hero.getArmorLevel() == 0 && p.saw("sound: playerHurt"));
		// Two presses left, back to slot 0, the 20-gold sword.
		p.run("hold left", "hold none", "hold left", "hold none", "jump");
		Assert.Equal(gold - 20 + "", p.text("player_gold"));
		Assert.Equal(1, hero.getItem().id);
		Assert.Equal("p_sword00_silver_sword", art("knight/weapon"));
		Assert.Equal("merchant_slot_icon_soldout", art("store_popup/item0"));
		Assert.True(p.saw("sound: shopBuy"));
		// Four presses right, from slot 0 to slot 4, the exit.
		p.run("hold right", "hold none", "hold right", "hold none", "hold right", "hold none", "hold right", "hold none", "jump", "wait 1");
		Assert.True(!active("store_popup") && !Game.pause && all<MerchantControl>().Length == 0);
		Assert.Equal("music: bg1", lastMusic(p));
		float x = hero.transform.position.x;
		p.run("hold right", "wait 20");
		Assert.True(hero.transform.position.x > x);
		noErrors(p);
	}

	// Meat gives life and stays on offer until life is full; then the slot says so and sells nothing. The tamer is
	// offered the mounts he does not ride.
	[Fact]
	public void FoodIsSoldUntilLifeIsFullAndTheTamerIsOfferedMounts() {
		Play p = game("tamer", 6);
		// 75 + 20 = 95 after one meat; the second is capped at 100, after which the slot is sold
		// out.
		hero.life = 75;
		MerchantControl m = all<MerchantControl>().Single();
		play(600, () => active("store_popup"), null, () => m.transform);
		Assert.Equal("merchant_slot_icon_net", art("store_popup/item0"));
		Assert.Equal("merchant_slot_icon_gas", art("store_popup/item1"));
		p.run("hold right", "hold none", "hold right", "hold none", "hold right", "hold none");
		Assert.Equal("10", p.text("store_popup/lblCost"));
		int gold = int.Parse(p.text("player_gold"));
		p.run("jump");
		Assert.True(hero.life == 95 && p.text("player_gold") == gold - 10 + "" && art("store_popup/item3") == "merchant_slot_icon_meat");
		p.run("jump");
		Assert.True(hero.life == 100 && p.text("player_gold") == gold - 20 + "" && art("store_popup/item3") == "merchant_slot_icon_soldout");
		p.run("jump");
		Assert.Equal(gold - 20 + "", p.text("player_gold"));
		Assert.Equal(GameModel.GetInstance().locale.textByKey("item107"), p.text("store_popup/lblDescription"));
	}

	// After the first boss its chest falls; the hero's sword opens it and he picks up six silver coins, the big gold
	// (60) and an orb: gold, life from the coins, the orb, and the "open chests" quest.
	[Fact]
	public void TheBossChestOpensWhenHitAndItsCoinsAndOrbAreCollected() {
		Play p = game("knight", 11, () => PlayerPrefs.SetString("ACTIVE_QUESTS", "39,23,57"));
		// the monsters are taken away (and held back) so that only the chest's drops count
		foreach (EnemyBehaviour e in all<EnemyBehaviour>()) UnityEngine.Object.Destroy(e.gameObject);
		EnemyManager.Instance.pauseSpawn = true;
		// Six silver coins make 80 + 16 = 96 life and, with the big gold, 60 + 6 = 66 gold.
		hero.life = 80;
		p.run("wait 1");
		int gold = int.Parse(p.text("player_gold"));
		// The Length > 0 term matters: All on no coins is true and would end the walk before the
		// chest drops anything.
		play(900, () => all<ChestControl>().Length > 0 && !all<ChestControl>()[0].collider2D.enabled && all<CoinBehaviour>().All(c => !c.collider2D.enabled) && all<CoinBehaviour>().Length > 0);
		Assert.True(p.saw("sound: chestOpen") && p.saw("sound: coinLgPickup") && p.saw("sound: itemPickup"));
		// Six silver, the big gold and the orb.
		Assert.Equal(8, all<CoinBehaviour>().Length);
		Assert.Equal(gold + 66 + "", p.text("player_gold"));
		Assert.Equal("1", p.text("player_orb"));
		Assert.Equal(96, hero.life);
		Assert.Equal(1, GameModel.GetInstance().quest.getGlobalQuest().currentTierCount);
		Assert.Equal(1, PlayerPrefs.GetInt(AchievementManager.achievementTreasureHunter));
		p.run("wait 400");
		Assert.Empty(all<ChestControl>());
		noErrors(p);
	}

	// Slaying in quick succession fills EnemyManager's chest timer; the chest it brings holds 3 + level / 10 coins, the
	// big gold by rank and an item instead of an orb.
	[Fact]
	public void QuickKillsBringAChestWithCoinsAndAnItem() {
		Play p = game("knight", 45, () => PlayerPrefs.SetInt("pause_levelup", 2));
		Transform w = GameObject.Find("knight/weapon").transform;
		int i = 0;
		for (; i < 1200 && all<ChestControl>().Length == 0; i++) {
			hero.setInvincible();
			EnemyBehaviour e = all<EnemyBehaviour>().FirstOrDefault(k => k.isAlive());
			if (i % 8 == 0 && e != null) e.getDamage(w);
			Engine.step();
		}
		// More than 150 frames shows the chest takes a string of kills and is not there from the
		// start.
		Assert.True(i > 150 && i < 1200);
		// the monsters and their coins are taken away (and held back) so that only the chest's drops count
		foreach (EnemyBehaviour e in all<EnemyBehaviour>()) UnityEngine.Object.Destroy(e.gameObject);
		EnemyManager.Instance.pauseSpawn = true;
		foreach (CoinBehaviour c in all<CoinBehaviour>()) UnityEngine.Object.Destroy(c.gameObject);
		p.run("wait 1");
		int orbs = model.getOrb(), score = model.getScore();
		// Needs at least one coin, as All is true on none.
		play(600, () => all<CoinBehaviour>().Length > 0 && all<CoinBehaviour>().All(c => !c.collider2D.enabled));
		CoinBehaviour[] drops = all<CoinBehaviour>();
		// At level 45: 3 + 45 / 10 = 3 + 4 = 7, integer division.
		Assert.Equal(7, drops.Count(c => c.Type == CoinBehaviour.SILVER));
		Assert.Single(drops, c => c.Type == CoinBehaviour.BIG_GOLD);
		Assert.Single(drops, c => c.Type < CoinBehaviour.SILVER && c.Type != CoinBehaviour.ORB);
		Assert.Equal(orbs, model.getOrb());
		Assert.True(model.getScore() > score && p.saw("sound: itemPickup"));
	}

	// On a boss level the continue plays the boss music again, and costs two orbs more the next time: with two orbs the
	// second fall goes straight to the game over.
	[Fact]
	public void AContinueOnABossLevelBringsBackItsMusicAndTheNextOneCostsMore() {
		Play p = game("knight", 10, () => PlayerPrefs.SetInt("dragon_scale", 1));
		model.debitOrb(2);
		play(6000, () => active("continue_popup"));
		Assert.NotNull(all<Boss1Behaviour>().SingleOrDefault());
		Assert.Equal("music: gameOver", lastMusic(p));
		// Raised before the continue, so the next check shows the continue keeps the score.
		model.addScore(500);
		int score = model.getScore();
		p.run("click continue_popup/btnYes", "wait 5");
		Assert.Equal("music: bossTheme", lastMusic(p));
		// The continue took every orb and raised the next price to 4.
		Assert.True(hero.gameObject.activeSelf && hero.life == 100 && model.getOrb() == 0 && model.orbForContinue == 4);
		Assert.Equal(score + "", p.text("player_score"));
		model.debitOrb(2);
		play(6000, () => !hero.gameObject.activeSelf);
		p.run("wait 5");
		// Two orbs against the four now asked: the game over comes without a continue.
		Assert.True(!active("continue_popup") && active("gameover_popup") && model.getOrb() == 2);
		noErrors(p);
	}

	// The part each boss shows before the hero strikes (a sound, or a shot, pod, grub, light...) shows it fights as its code
	// says; `each` runs every frame until the level goes up.
	static void fightBoss(Play p, string part, Action each = null) {
		// A part starting with "sound" is looked for in the log; any other part by a behaviour's
		// type name or an enemy's sprite.
		Func<bool> shown = () => part.StartsWith("sound") ? p.saw(part) : all<MonoBehaviour>().Any(b => b.GetType().Name == part || b is EnemyBehaviour && b.GetComponent<tk2dBaseSprite>().CurrentSprite == part);
		bool seen = false;
		int level = Game.level, n = 0;
		// Blows start once the part is shown or after 90 calls of `hit`, about 900 unpaused
		// frames; `seen` stays true once set.
		play(9000, () => { if (each != null) each(); return Game.level > level; }, () => (seen |= shown()) || ++n > 90);
		// Blows started by the count alone still fail here.
		Assert.True(seen, part);
		Assert.True(Game.level > level);
	}

	// Spawns pause, the warning and the boss music come, the boss fights and dies through the die sequence (the knight's
	// portrait, the boss's text, the no-damage bonus): its points and the bonus, the fame bonus; then the run goes on.
	[Theory]
	[InlineData(10, "sound: boss1Dash", 1000)]
	[InlineData(20, "FireballShotBehaviour", 1200)]
	[InlineData(30, "boss3_small", 1200)]
	[InlineData(40, "Boss4PodBehaviour", 1500)]
	[InlineData(50, "Boss5GrubBehaviour", 1000)]
	[InlineData(60, "Boss6ShotBehaviour", 1800)]
	[InlineData(70, "Boss7FireShotBehaviour", 2000)]
	public void EachBossComesFightsDiesAndTheRunGoesOn(int level, string part, int points) {
		Play p = game("knight", level);
		Assert.True(active("bossWarning") && EnemyManager.Instance.pauseSpawn);
		Assert.Equal("music: bossTheme", lastMusic(p));
		p.run("wait 10");
		Assert.Empty(all<EnemyBehaviour>());
		// 190 frames in all since the start: the warning is over and the boss stands alone.
		p.run("wait 180");
		Assert.True(!active("bossWarning") && all<AbstractBossBehaviour>().Length == 1);
		int score = model.getScore();
		bool portrait = false, bonus = false;
		fightBoss(p, part, () => {
			portrait |= active("bossDie/portrait") && art("bossDie/portrait") == "portrait_knight";
			bonus |= active("bossDie/bonus") && GameObject.Find("bossDie/bonus").renderer.enabled;
		});
		Assert.True(portrait && bonus && p.saw("sound: bossDefeated"));
		// Integer division: level 10 gives "boss1_text".
		Assert.Equal("boss" + level / 10 + "_text", GameObject.Find("effects").transform.Find("bossDie/message").GetComponent<tk2dSpriteAnimator>().CurrentClip.name);
		// Up to 50 points over the boss's points and 10000; level 40 allows 11500 to 11550.
		Assert.InRange(model.getScore() - score, points + 10000, points + 10050);
		// Level 10 gives 130.
		Assert.Equal(level * 8 + 50, model.fameBossBonus);
		p.run("wait 60");
		Assert.True(Game.level == level + 1 && !Game.pause && !EnemyManager.Instance.pauseSpawn && all<AbstractBossBehaviour>().Length == 0);
		Assert.Equal("music: bg1", lastMusic(p));
		p.run("wait 300");
		Assert.NotEmpty(all<EnemyBehaviour>());
		noErrors(p);
	}

	// The dragon's own music; past it the boss chest holds the final coin, whose pickup types the congratulations; then
	// the monsters EnemyManager held back come again.
	[Fact]
	public void BeatingTheDragonCollectsTheFinalCoinTypesTheCongratulationsAndTheRunGoesOn() {
		Play p = game("knight", 80);
		Assert.True(p.saw("sound: bossAppear"));
		Assert.Equal("music: finalBossTheme", lastMusic(p));
		p.run("wait 190");
		fightBoss(p, "Boss8LightBehaviour");
		// 890, 200 more than the 8 * 80 + 50 of the other bosses.
		Assert.Equal(80 * 8 + 250, model.fameBossBonus);
		string typed = "";
		play(3000, () => {
			// Keeps the longest text seen, so the full message survives the label being cleared
			// once the final text ends.
			typed = GameObject.Find("lblCongratulations").GetComponent<tk2dTextMesh>().text.Length > typed.Length ? p.text("lblCongratulations") : typed;
			// The typed text must have started, or the loop would end before it does.
			return typed.Length > 0 && !Game.showFinalText;
		});
		Assert.Equal("Congratulations!\nThe dragon is slain.\nPeace returns to the land.\nBut monsters still roam...", typed);
		Assert.Contains(all<CoinBehaviour>(), c => c.Type == CoinBehaviour.FAME_POINT);
		Assert.Equal(500, PlayerPrefs.GetInt("FAME_POINTS"));
		Assert.Contains("ACHIEVEMENT_ID_DRAGON", PlayerPrefs.GetString("offline_achivements"));
		Assert.True(!Game.pause && !EnemyManager.Instance.pauseSpawn && Game.level == 81);
		p.run("wait 400");
		Assert.NotEmpty(all<EnemyBehaviour>());
		noErrors(p);
	}

	[Fact]
	public void AdvancedStartsPastTheDragonWithFiveHundredGoldAndGoesOn() {
		Play p = game("knight", 1, null, "Advanced");
		Assert.Equal(81, Game.level);
		Assert.Equal("500", p.text("player_gold"));
		Assert.Equal("50000", p.text("player_score"));
		Assert.Equal("bg_level08", art("bg"));
		Assert.Equal("031", p.text("player_level_requriment"));
		Assert.True(all<MerchantControl>().Length == 1 && all<ChestControl>().Length == 0);
		// walks back and forth; jumps only once the merchant is gone (touched in a jump, his store would not take the jump key)
		for (int i = 0; i < 4000 && Game.level == 81; i++) {
			// Turns every 240 frames, left first.
			if (i % 240 == 0) Input.horizontal = i / 240 % 2 == 0 ? -1 : 1;
			if (i % 25 == 0 && all<MerchantControl>().Length == 0) Input.pressJump();
			// Four presses right reach the exit slot and close the store.
			if (active("store_popup")) p.run("hold right", "hold none", "hold right", "hold none", "hold right", "hold none", "hold right", "hold none", "jump");
			Engine.step();
		}
		Assert.Equal(82, Game.level);
		Assert.Equal("bg_level08", art("bg"));
		Assert.Equal("032", p.text("player_level_requriment"));
		noErrors(p);
	}

	// Signed in, with a former best of 99999 frames: the bosses in turn from level 10 (shown as 1), a chest with an orb
	// after each from the first (levels 20 to 90), the timer, the rush's lines, the better time saved and sent, the game over.
	[Fact]
	public void BossRushFightsTheBossesInTurnTimesThemAndKeepsTheBetterTime() {
		Play p = game("knight", 0, () => PlayerPrefs.SetInt("best_time", 99999), "Boss", "Player");
		Assert.True(Game.isBossRush && Game.level == 10 && p.text("player_level") == "1" && p.text("player_score") == "");
		// 99999 frames at 60 per second are 1666.65 s, shown as 27:46:65.
		Assert.Equal("27:46:65", p.text("player_record_time"));
		Assert.Equal("music: bossRush1", lastMusic(p));
		Assert.Empty(all<EnemyBehaviour>());
		string time = p.text("player_time"), order = "", typed = "";
		bool win = false;
		play(30000, () => {
			foreach (AbstractBossBehaviour b in all<AbstractBossBehaviour>())
				if (!order.Contains(b.GetType().Name)) order += b.GetType().Name + "@" + Game.level + " ";
			win |= active("boss_win");
			typed = p.text("lblCongratulations").Length > typed.Length ? p.text("lblCongratulations") : typed;
			return active("gameover_popup");
		}, () => true);
		Assert.Equal("Boss1Behaviour@10 Boss2Behaviour@20 Boss3Behaviour@30 Boss4Behaviour@40 Boss5Behaviour@50 Boss6Behaviour@60 Boss7SteedBehaviour@70 Boss7Behaviour@70 Boss8Behaviour@80 ", order);
		Assert.Equal(8, model.getOrb());
		Assert.Equal("Well done!\nYou beat every boss.\nCan you do it faster?", typed);
		Assert.True(win && Game.level == 90);
		int best = PlayerPrefs.GetInt("best_time");
		// Above 600 frames shows a real time was kept; below 99999 shows it replaced the former
		// best.
		Assert.True(best > 600 && best < 99999 && p.text("player_time") != time);
		// Frames sent as milliseconds: 6000 frames become 100000.
		Assert.Contains("score: LEADERBOARD_ID_BEST_TIME_IN_BOSS_RUSH " + best * 1000 / 60, p.events);
		p.run("wait 200", "touch", "wait 1");
		Assert.Equal("titleScreen", Application.loadedLevelName);
	}

	// PlayerManager.stopTimer keeps a better former time; the timer stops all the same.
	[Fact]
	public void ASlowerRushKeepsTheFormerBestTime() {
		Play p = game("knight", 0, () => PlayerPrefs.SetInt("best_time", 600), "Boss");
		// 700 frames is already slower than the 600 kept.
		p.run("wait 700");
		PlayerManager.Instance.stopTimer();
		string time = p.text("player_time");
		p.run("wait 30");
		Assert.Equal(time, p.text("player_time"));
		Assert.Equal(600, PlayerPrefs.GetInt("best_time"));
	}
}
