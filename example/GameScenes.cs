// characterSelect and gamescene: what CharacterView, InstructionPopup and the run's scripts look up and wire. World units:
// the screen is 9.6 x 6.4 around 0,0; the heroes walk at y 0.3 on the grass, whose top is at 0.1; the skin and the
// move buttons fill the lower half.
using System;
using System.Collections.Generic;
using UnityEngine;
using Mode = tk2dSpriteAnimationClip.WrapMode;

public static partial class Scenes {
	/// <summary>
	/// Builds characterSelect and gamescene from paths: helpers create or reuse the object at a
	/// path, add components and set the fields the scripts read, and asset passes a finished object
	/// to Engine.prefab so its transform can be given to the fields that reference it. The small
	/// builders stack: mover sits under monster and boss, and clips and hitbox sit under shotAsset
	/// and blade. That way a prefab's script, art and box are all on one object before asset is
	/// called on it. heroes drives the six select slots, the six control types on the player and
	/// the ghost effect's clips.
	/// </summary>
	static readonly string[] heroes = { "knight", "wizard", "knave", "archer", "tamer", "ninja" };

	// An animator with placeholder clips of 6 frames at 12 fps (the first is the default): "name" loops, "name!" plays
	// once, "@1,3" marks event frames. Its sprite is named after the object and sized w x h.
	static tk2dSpriteAnimator clips(string path, string names, float w = 0.64f, float h = 0.64f) {
		// Each space-separated entry becomes one clip: for "mount_e_ghost_attack!@4", p is
		// {"mount_e_ghost_attack!", "4"}, so the clip is named mount_e_ghost_attack, plays Once
		// and has event frame 4; a plain "walk" gives a looping clip with no event frames.
		List<tk2dSpriteAnimationClip> l = new List<tk2dSpriteAnimationClip>();
		foreach (string c in names.Split(' ')) {
			string[] p = c.Split('@');
			tk2dSpriteAnimationClip clip = new tk2dSpriteAnimationClip(p[0].TrimEnd('!'), 6, 12, p[0].EndsWith("!") ? Mode.Once : Mode.Loop);
			// int.Parse throws on anything but digits, so the text after @ must be comma-separated
			// integers only.
			if (p.Length > 1) clip.eventFrames = Array.ConvertAll(p[1].Split(','), int.Parse);
			l.Add(clip);
		}
		tk2dSpriteAnimator a = add<tk2dSpriteAnimator>(path);
		a.Library = new tk2dSpriteAnimation(l.ToArray());
		// The first entry in names becomes the default clip, so callers list the resting animation
		// first.
		a.defaultClipName = l[0].name;
		// A sprite already on the object, such as one set earlier by sprite() or a sliced sprite,
		// is kept and only resized; otherwise a new tk2dSprite is named after the object, which is
		// only the last path segment.
		tk2dBaseSprite s = obj(path).GetComponent<tk2dBaseSprite>() ?? sprite(path, obj(path).name);
		s.boundsSize = new Vector2(w, h);
		return a;
	}

	/// <summary>
	/// Touch box of w x h centred at local x, y; a trigger by default, solid only where a caller
	/// passes false (the grass and the player body).
	/// </summary>
	static BoxCollider2D hitbox(string path, float w, float h, bool trigger = true, float x = 0, float y = 0) {
		BoxCollider2D b = add<BoxCollider2D>(path);
		b.size = new Vector2(w, h);
		b.center = new Vector2(x, y);
		b.isTrigger = trigger;
		return b;
	}

	/// <summary>
	/// Returns the transform of what Engine.prefab gives for the object; callers build the object's
	/// components and children before calling it.
	/// </summary>
	static Transform asset(string path) {
		return Engine.prefab(obj(path)).transform;
	}

	// A mover made as the editor left it: direction (the spawners place it, it then rises, falls or waits) and its speed
	static T mover<T>(string path, float dy, float speed = 2) where T : AbstractMoveEntity {
		// speed is copied to both axes, so speed 0 (the shadows, horn and stalk) sets both to
		// zero; dy is -1, 0 or 1 at the calls here.
		T m = add<T>(path);
		m.direction = new Vector2(0, dy);
		m.speed = new Vector2(speed, speed);
		return m;
	}

	// A monster prefab: its script, tag, clips and touch box.
	static T monster<T>(string path, string tag, string names, float dy, float size = 0.5f) where T : EnemyBehaviour {
		// The art is 0.14 larger than the box: the default size 0.5 gives 0.64 art and a 0.5
		// trigger, and the nightmare's 0.8 gives 0.94 art.
		T e = mover<T>(path, dy);
		// The tag must be one the project defines, as Unity rejects unknown tags; boss() sets
		// none, and the pods pass Untagged.
		obj(path).tag = tag;
		clips(path, names, size + 0.14f, size + 0.14f);
		hitbox(path, size, size);
		return e;
	}

	// QuestView rows quest1..3: text, progress, rank and the done mark
	static void questRows(string path) {
		// Rows sit at y 0.6, -0.2 and -1.0 under the panel; obj comes first because a path's
		// position is fixed only when it is created.
		for (int i = 1; i <= 3; i++) {
			string r = path + "/quest" + i;
			obj(r, -1, 1.4f - 0.8f * i);
			text(r + "/lblText");
			text(r + "/lblProgress");
			sprite(r + "/rank", "quest_rank1");
			sprite(r + "/done", "quest_done");
		}
		// QuestView goes on the panel only after its three rows are in place.
		add<QuestView>(path);
	}

	static void characterSelect() {
		audio<CharselectAudio>("audio");
		sprite("gradient", "gradient_bg_knight");
		sprite("bar", "bar_knight");
		sprite("ad_popup", "ad_popup");
		// CharacterView before the how-to-play popup: the Escape that closes the popup must not reach it in the same frame
		GameObject cs = obj("charselect");
		CharacterView cv = add<CharacterView>("charselect");
		sprite("charselect/cursor", "char_select_cursor");
		// Positioned before the sprite call, since obj applies x, y only when it first creates the
		// path.
		obj("charselect/char_info", 2, 0.5f);
		sprite("charselect/char_info", "char_select_bg_knight");
		text("charselect/name");
		sprite("charselect/txtWarn", "char_select_locked");
		// The exit button and every hero slot send to the charselect object, where CharacterView
		// receives exit and clickSlot.
		button("charselect/btnExit", cs, "exit");
		for (int i = 0; i < 6; i++) {
			string h = "charselect/" + heroes[i];
			// Slots run from x -3.75 to 3.75 in steps of 1.5 (i = 0 gives -3.75, i = 5 gives
			// 3.75), all at y -2.2.
			obj(h, -3.75f + 1.5f * i, -2.2f);
			button(h, cs, "clickSlot", 1.2f, 1.2f);
			// The graphic is a sliced sprite named char_select_ plus the hero, e.g.
			// char_select_ninja; clips then reuses it as the animator's sprite instead of adding
			// another.
			add<tk2dSlicedSprite>(h + "/ButtonGraphic").SetSprite("char_select_" + heroes[i]);
			clips(h + "/ButtonGraphic", "walk");
		}
		obj("charselect/questspanel", -2, 1);
		questRows("charselect/questspanel");

		// Built hidden; InstructionPopup gets the selection's transform as mainView and
		// CharacterView gets the popup through helpPopup, so each holds the other.
		GameObject help = hidden("help");
		add<InstructionPopup>("help").mainView = cs.transform;
		button("help/btnExit", help, "exit");
		foreach (string t in new[] { "title", "line1", "line2", "line3", "line4" }) text("help/" + t);
		foreach (string s in new[] { "instruction_img1", "instruction_img2", "arrow_l", "arrow_r" }) sprite("help/" + s, s);
		cv.helpPopup = help.transform;
	}

	/// <summary>
	/// One clip list shared by every boss, so each boss animator carries the minotaur, head, steed
	/// and firing clips whichever boss it is; entries with ! play once.
	/// </summary>
	const string bossClips = "idle hit! die! windup run dizzy shot! spawn! die_final! attack! close! idle_closed "
		+ "head_idle head_hit! head_die! steed_idle steed_hit! steed_die! steed_teleport_in! steed_teleport_out! steed_attack! roar! shoot! firerain!";

	/// <summary>
	/// Unlike monster, no tag is set; the art is 1.28 square and the trigger box 1 x 1.
	/// </summary>
	static T boss<T>(string path, float dy, string names = bossClips) where T : EnemyBehaviour {
		T b = mover<T>(path, dy);
		clips(path, names, 1.28f, 1.28f);
		hitbox(path, 1, 1);
		return b;
	}

	// a shot prefab: clips and a touch box (its script, when it has one, added before)
	static Transform shotAsset(string path, string names, float w, float h) {
		// The box matches the art size, e.g. an arrow is 0.3 x 0.1 in both.
		clips(path, names, w, h);
		hitbox(path, w, h);
		return asset(path);
	}

	// a weapon part of a hero: it kills what it touches
	static void blade(string path, string art, float x, float w, float h) {
		// Placed at local x on the hero's part with y 0; the knave's rear knife uses a negative x
		// to sit behind him.
		obj(path, x, 0);
		sprite(path, art);
		hitbox(path, w, h);
		add<WeaponHandler>(path);
	}

	static void gamescene() {
		audio<GameAudio>("audio");
		add<ServerManager>("server");
		add<tk2dCamera>("camera");
		add<BgView>("bg");
		sprite("bg", "bg_level00");
		sprite("Background-grass", "grass");
		// Solid ground 12 wide and 3.2 tall, centred at y -1.5, so its top is at -1.5 + 1.6 = 0.1,
		// the grass top the heroes stand above.
		hitbox("Background-grass", 12, 3.2f, false, 0, -1.5f);

		// skin, counters and bars; GuiView is made before GUIManager so that Escape closes the pause only once it shows
		GameObject gui = obj("gui");
		foreach (string s in new[] { "top", "middle", "left_ext", "right_ext" }) sprite("gui/skin/" + s, "gameskin_" + s);
		foreach (string s in new[] { "record_bg", "time_bg", "scanlines", "lifebar/lifebar_armor_lvl00", "lifebar/lifebar_armor_lvl01",
				"slain_meter", "slain/slain_value", "slain/slain_value2", "slain/slain_value3", "slain/slain_text", "slain/point_value" })
			sprite("gui/" + s, s.Substring(s.LastIndexOf('/') + 1));
		foreach (string t in new[] { "player_score", "player_gold", "player_orb", "player_level", "player_level_requriment", "player_time",
				"player_record_time", "slain/score_multiplayer" })
			text("gui/" + t);
		// Same mesh the loop above made, since text reuses the component; this only sets its
		// starting value to 1.
		text("gui/player_level", "1");
		clips("gui/next_level", "none show!");
		clips("gui/tamer_health", "health");
		add<TypeWriterText>("gui/lblCongratulations");
		// text returns the existing mesh, so this hides the renderer on the same object
		// TypeWriterText sits on.
		text("gui/lblCongratulations").renderer.enabled = false;
		sprite("gui/quest_notification", "notification_quest_global");
		sprite("gui/ad_popup", "ad_popup");
		sprite("gui/boss_win", "boss_win_bg");
		GuiView gv = add<GuiView>("gui");
		// hidden deactivates the object sprite made earlier and returns it, so the field points at
		// an inactive popup.
		gv.ad_popup = hidden("gui/ad_popup").transform;
		gv.bossWinBG = hidden("gui/boss_win").transform;

		GameObject game = obj("game");
		GUIManager m = add<GUIManager>("game");
		// The quest notification lives under gui but is handed to GUIManager on game.
		m.quest_notification = hidden("gui/quest_notification").transform;

		// the pause: resume, restart and exit (both ask to confirm), and the active quests
		GameObject pause = hidden("pause_popup");
		add<PauseView>("pause_popup");
		hidden("pause_popup/confirm");
		string[][] pauseButtons = { new[] { "popup/btnResume", "hidePause" }, new[] { "popup/btnRestart_lg", "showConfirm" },
			new[] { "popup/btnExit_lg", "showConfirm" }, new[] { "confirm/btnYes", "acceptConfirm" }, new[] { "confirm/btnNo", "exitConfirm" } };
		foreach (string[] b in pauseButtons) {
			// Resume goes to game, where GUIManager is; restart, exit and both confirm answers go
			// to gui.
			button("pause_popup/" + b[0], b[1] == "hidePause" ? game : gui, b[1]);
			// The label comes from the path: popup/btnRestart_lg keeps what follows btn,
			// Restart_lg, drops _lg and uppercases to RESTART; confirm/btnYes gives YES.
			text("pause_popup/" + b[0] + "/label", b[0].Substring(b[0].IndexOf("btn") + 3).Replace("_lg", "").ToUpper());
		}
		obj("pause_popup/questspanel", -1, 1);
		questRows("pause_popup/questspanel");
		m.pause_popup = pause.transform;

		// the merchant's store: two weapons, armour, food, exit, driven by the move buttons
		m.store_popup = hidden("store_popup").transform;
		for (int i = 0; i < 5; i++) {
			// Five slots from x -3 to 3 in steps of 1.5, at y 0.5.
			obj("store_popup/item" + i, -3 + 1.5f * i, 0.5f);
			sprite("store_popup/item" + i, "merchant_slot_icon");
		}
		sprite("store_popup/cursor", "merchant_cursor");
		foreach (string t in new[] { "lblName", "lblDescription", "lblCost", "lblOrbCost" }) text("store_popup/" + t);
		add<StoreView>("store_popup");

		// the game over: the label, then the fame background and the quests with their stars; a touch on confirm ends
		m.gameover_popup = hidden("gameover_popup").transform;
		obj("gameover_popup/questspanel", -1, 0.5f);
		questRows("gameover_popup/questspanel");
		foreach (string s in new[] { "lblGameOver", "bottom_black", "top_black", "fp_icon" }) sprite("gameover_popup/" + s, s);
		add<BGFameView>("gameover_popup/bg_fame");
		sprite("gameover_popup/bg_fame", "bg_fame");
		text("gameover_popup/lblFamePoints");
		text("gameover_popup/lblAddedFP");
		// The confirm area is the full 9.6 x 6.4 screen, so a touch anywhere sends exitGame to
		// gui.
		button("gameover_popup/confirm", gui, "exitGame", 9.6f, 6.4f);
		text("gameover_popup/confirm/label", "TOUCH TO CONTINUE");
		add<GameOverConfirmBehavior>("gameover_popup/confirm");
		add<GameOverView>("gameover_popup");

		GameObject cont = hidden("continue_popup");
		m.continue_popup = cont.transform;
		text("continue_popup/lblCost");
		text("continue_popup/lblOrbs");
		// Both answers are sent to the popup's own object.
		button("continue_popup/btnYes", cont, "onContinue");
		button("continue_popup/btnNo", cont, "onDecline");
		add<ContinuePopup>("continue_popup");

		// the run: PlayerManager and EnemyManager on GUIManager's object, the hero, coins and monsters below it (messages go up)
		add<PlayerManager>("game");
		EnemyManager em = add<EnemyManager>("game");
		string p = "game/player/";
		// The hero stands at y 0.3; every hero's art hangs under this one object, which carries
		// the solid 0.4 x 0.5 body box.
		GameObject pl = obj("game/player", 0, 0.3f);
		hitbox("game/player", 0.4f, 0.5f, false);
		// The knight's _1 to _3 variants follow the base walk and jump, so walk stays the default
		// clip.
		clips(p + "knight", "walk jump hit! idle walk_1 jump_1 walk_2 jump_2 walk_3 jump_3");
		blade(p + "knight/weapon", "p_sword_default", 0.4f, 0.4f, 0.3f);
		clips(p + "wizard", "walk jump hit! walk_4 jump_4");
		blade(p + "wizard/weapon", "wind", 0, 1.2f, 0.8f);
		// The wind blade also gets animated clips; clips keeps the wind sprite set by blade but
		// resizes it to 0.64 square, while the 1.2 x 0.8 box stays.
		clips(p + "wizard/weapon", "wind1 wind2 wind3 wind4 wind5");
		clips(p + "wizard/spell", "charge2 attackready_11 attackready_12 attackready_13 attackready_14 attackready_15 attackready_16 attackready_17 attackready_18 attackready_19");
		clips(p + "wizard/knockback", "knockback!");
		hitbox(p + "wizard/knockback", 1.4f, 0.8f);
		clips(p + "knave", "walk jump hit!");
		blade(p + "knave/front", "p_knife_default", 0.35f, 0.35f, 0.3f);
		blade(p + "knave/rear", "p_knife_default", -0.35f, 0.35f, 0.3f);
		clips(p + "archer", "walk jump hit! slide");
		blade(p + "archer/weapon", "slide_kick", 0.3f, 0.5f, 0.3f);
		// clips returns the animator, so the bow's only clip is lengthened here from 6 to 10
		// frames.
		clips(p + "archer/bow", "bow").Library.clips[0].frameCount = 10;
		clips(p + "archer/bow_angled", "bow_angled").Library.clips[0].frameCount = 10;
		// Each part's sprite name swaps / for _, e.g. bow/fire gives bow_fire.
		foreach (string s in new[] { "bow/fire", "spark", "bow_angled/fire", "bow_angled/golden_indicator" }) sprite(p + "archer/" + s, s.Replace('/', '_'));
		string tamer = "walk jump hit! attack attack_dismount";
		// Each mount adds three clips, e.g. slime gives mount_e_slime_walk, mount_e_slime_hit
		// (once) and mount_e_slime_attack (once, event frame 4); the eleven mounts add 33 clips
		// after the five base ones. Only these mount attacks end in _attack, so the base attack
		// and attack_dismount keep 6 frames.
		foreach (string g in "slime slime2 slime3 slime4 spooky spooky2 couatl couatl2 ghost nightmare zombie".Split(' '))
			tamer += string.Format(" mount_e_{0}_walk mount_e_{0}_hit! mount_e_{0}_attack!@4", g);
		// a mounted attack ends before TamerControl's atkTimer (30 frames) hides it, so that the ghost shoots at its end
		foreach (tk2dSpriteAnimationClip c in clips(p + "tamer", tamer).Library.clips) if (c.name.EndsWith("_attack")) c.frameCount = 5;
		blade(p + "tamer/weapon", "mount_attack", 0, 0.946f, 0.605f);
		sprite(p + "tamer/knockback", "knockback");
		hitbox(p + "tamer/knockback", 1.4f, 0.8f);
		clips(p + "ninja", "walk jump hit! rising_attack! super_rising_attack!");
		blade(p + "ninja/weapon", "dash", 0.3f, 0.5f, 0.4f);
		blade(p + "ninja/slash", "slash", 0.2f, 0.8f, 0.6f);
		clips(p + "ninja/slash", "slash! kusari! fire_shield");
		for (int i = 1; i <= 3; i++) {
			// Three shadows, each a zero-speed mover with its own walk and teleport clips and a
			// body-sized box.
			mover<ShadowNinjaHandler>(p + "ninja/shadow" + i, 0, 0);
			clips(p + "ninja/shadow" + i, "shadow_walk shadow_teleport");
			hitbox(p + "ninja/shadow" + i, 0.4f, 0.5f);
		}
		// the six heroes' controls, off until PlayerManager turns on the chosen one; their shots
		foreach (string h in heroes) {
			// The type name is built from the hero: knight becomes KnightControl, looked up in
			// Game's assembly, so each entry of heroes needs a PlayerControl subclass named this
			// way.
			PlayerControl c = (PlayerControl)pl.AddComponent(typeof(Game).Assembly.GetType(char.ToUpper(h[0]) + h.Substring(1) + "Control"));
			c.enabled = false;
			// Each control starts with a zero direction, whatever its own default.
			c.direction = Vector2.zero;
		}
		add<SpellShotBehaviour>("spell_shot");
		// One spell-shot prefab serves the knight, the wizard and the knave.
		Transform spell = shotAsset("spell_shot", "fire dancing_flame fire_column ice ice_storm light chain_light whisper ruin", 0.3f, 0.3f);
		pl.GetComponent<KnightControl>().shot = spell;
		pl.GetComponent<WizardControl>().shot = spell;
		pl.GetComponent<WizardControl>().freeze_effect = hidden("freeze_effect").transform;
		clips("freeze_effect", "freeze!");
		pl.GetComponent<KnaveControl>().shot = spell;
		add<TrapBehaviour>("trap");
		// TrapBehaviour was added just before, so it is on the trap object when shotAsset calls
		// asset on it.
		pl.GetComponent<KnaveControl>().trap = shotAsset("trap", "idle thunder!", 0.6f, 0.8f);
		pl.GetComponent<ArcherControl>().shot = shotAsset("arrow", "arrow sturdy_arrow flame_arrow bounce_arrow feather_arrow light_arrow trap_arrow wave_arrow cluster_arrow", 0.3f, 0.1f);
		add<TamerWeaponBehaviour>("dart");
		pl.GetComponent<TamerControl>().shot = shotAsset("dart", "dart shot_e_zombie shot_e_ghost shot_e_couatl shot_e_couatl2", 0.3f, 0.2f);
		pl.GetComponent<NinjaControl>().shot = shotAsset("ninja_shot", "shuriken kunai bomb log flame_scroll flame_pillar firefox_scroll firefox", 0.3f, 0.3f);

		CoinManager cm = add<CoinManager>("game/coins");
		add<CoinBehaviour>("coin");
		// Every coin clip is lengthened to 10 frames; a coin has 0.08 art, a 0.2 box and a
		// Rigidbody2D.
		foreach (tk2dSpriteAnimationClip c in clips("coin", "silver gold fame_points pickup_items points_fp points_items points_coins", 0.08f, 0.08f).Library.clips) c.frameCount = 10;
		hitbox("coin", 0.2f, 0.2f);
		add<Rigidbody2D>("coin");
		cm.coin = asset("coin");

		// monsters, as EnemyManager's fields name them
		em.e_slime1 = monster<SlimeBehaviour>("e_slime1", "e_slime", "idle idle2 idle3 idle4 die! die2! die3! die4!", 1).transform;
		em.e_spooky1 = monster<SpookyBehaviour>("e_spooky1", "e_spooky", "idle idle2 die! die2!", -1).transform;
		GraveBehaviour gr = monster<GraveBehaviour>("e_grave", "e_grave", "idle shot! hide! die!", 0);
		// The grave's skull prefab and its mud child are set up before asset is called on the
		// grave below.
		gr.shot = shotAsset("skull", "skull skull_die!", 0.3f, 0.3f);
		gr.mud = hidden("e_grave/mud").transform;
		add<MudBehaviour>("e_grave/mud");
		clips("e_grave/mud", "mud mudworm!");
		em.e_couatl = monster<CouatlBehaviour>("e_couatl", "e_couatl", "idle idle2 attack attack2 die! die2!", -1).transform;
		// Idle has event frames 1 and 3; size 0.8 gives 0.94 art and a 0.8 box.
		monster<NightmareBehaviour>("e_nightmare", "e_nightmare", "idle@1,3 die!", -1, 0.8f);
		add<AudioSource>("e_nightmare");
		HornBehaviour horn = mover<HornBehaviour>("e_nightmare/horn", 0, 0);
		horn.destroyOnPlayer = horn.isPlayerShot = false;
		sprite("e_nightmare/horn", "horn");
		// The horn's box is offset to local (0.468, 0.058) from the horn object.
		hitbox("e_nightmare/horn", 0.3f, 0.2f, true, 0.468f, 0.058f);
		em.e_spikewall = monster<SpikewallBehaviour>("e_spikewall", "e_spikewall", "idle rotate! die!", -1).transform;
		// Both speed axes are zeroed after monster has set them to 2.
		monster<TentonBehaviour>("e_tenton", "e_tenton", "idle die!", -1).speed = Vector2.zero;
		clips("e_tenton/warning", "warning!");
		monster<ZombieBehaviour>("e_zombie", "e_zombie", "idle preattack attack die!", 1);
		sprite("e_zombie/mud", "mud");
		em.e_ghost = monster<GhostBehaviour>("e_ghost", "e_ghost", "spawn idle die!", 0).transform;
		em.e_pot = monster<PotBehaviour>("e_pot", "e_pot", "idle attack! die!", -1).transform;
		em.e_pot.GetComponent<PotBehaviour>().shot = shotAsset("acid", "acid_drop acid_puddle!", 0.2f, 0.2f);
		em.e_phantom = monster<PhantomBehaviour>("e_phantom", "e_phantom", "idle die!", -1).transform;
		// These monsters' fields already hold their scene objects' transforms from above; asset is
		// applied to each here.
		foreach (string e in new[] { "e_slime1", "e_spooky1", "e_couatl", "e_spikewall", "e_ghost", "e_pot", "e_phantom" }) asset(e);
		// The grave, nightmare, tenton and zombie fields take what asset returns.
		em.e_grave = asset("e_grave");
		em.e_nightmare = asset("e_nightmare");
		em.e_tenton = asset("e_tenton");
		em.e_zombie = asset("e_zombie");

		mover<MerchantControl>("merchant", -1);
		clips("merchant", "walk");
		hitbox("merchant", 0.6f, 0.6f);
		clips("merchant/smoke", "smoke!");
		sprite("merchant/signal", "merchant_signal");
		em.merchant = asset("merchant");
		mover<ChestControl>("chest", -1);
		clips("chest", "idle chest_open!");
		hitbox("chest", 0.5f, 0.5f);
		em.chest = asset("chest");

		// bosses (their parts and shots)
		// the minotaur stays in its (looping) hit until its decision timer: a hit that ends would leave it without a state
		boss<Boss1Behaviour>("e_boss1", -1, bossClips.Replace("hit!", "hit"));
		clips("e_boss1/smoke1", "smoke!");
		clips("e_boss1/smoke2", "smoke!");
		em.e_boss1 = asset("e_boss1");
		// The boss2 fireball prefab is built and assigned in one call.
		boss<Boss2Behaviour>("e_boss2", 0).shot = shotAsset("fireball", "boss2", 0.3f, 0.3f);
		clips("e_boss2/smoke", "smoke!");
		em.e_boss2 = asset("e_boss2");
		// The three sizes are built smallest first: small has no boss_sm, medium's is the small
		// prefab and e_boss3's is the medium one, so each asset exists before the bigger boss
		// takes it.
		boss<Boss3Behaviour>("boss3_small", 0).size = "small";
		Boss3Behaviour b3 = boss<Boss3Behaviour>("boss3_medium", 0);
		b3.size = "medium";
		b3.boss_sm = asset("boss3_small");
		boss<Boss3Behaviour>("e_boss3", 1).boss_sm = asset("boss3_medium");
		em.e_boss3 = asset("e_boss3");
		Boss4Behaviour b4 = boss<Boss4Behaviour>("e_boss4", 1);
		b4.shot = shotAsset("boss4_shot", "boss4 boss4_idle boss4_die!", 0.3f, 0.3f);
		// The pod is a monster tagged Untagged and reuses the boss's shot prefab.
		Boss4PodBehaviour pod = monster<Boss4PodBehaviour>("boss4_pod", "Untagged", "pod_idle pod_die!", 1);
		pod.shot = b4.shot;
		// Each mud gets MudBehaviour and the mud and mudworm clips before asset is called on the
		// pod and on e_boss4.
		foreach (string s in new[] { "e_boss4/mud1", "e_boss4/mud2", "boss4_pod/mud" }) {
			add<MudBehaviour>(s);
			clips(s, "mud mudworm!");
		}
		b4.pod = asset("boss4_pod");
		Boss4StalkBehaviour stalk = mover<Boss4StalkBehaviour>("e_boss4/stalk", 0, 0);
		stalk.destroyOnPlayer = stalk.isPlayerShot = stalk.setName = false;
		clips("e_boss4/stalk", "stalk");
		// The stalk's box is 0.3 x 1, offset 0.8 below the stalk's origin.
		hitbox("e_boss4/stalk", 0.3f, 1, true, 0, -0.8f);
		em.e_boss4 = asset("e_boss4");
		Boss5Behaviour b5 = boss<Boss5Behaviour>("e_boss5", 0);
		// The grub becomes boss5's pod prefab, and boss5_body its body.
		monster<Boss5GrubBehaviour>("boss5_grub", "Untagged", "grub_drop grub_idle die!", -1);
		b5.pod = asset("boss5_grub");
		boss<Boss5BodyBehaviour>("boss5_body", 0);
		b5.body = asset("boss5_body");
		em.e_boss5 = asset("e_boss5");
		Boss6Behaviour b6 = boss<Boss6Behaviour>("e_boss6", -1);
		b6.shot = shotAsset("boss6_shot", "boss6", 0.3f, 0.3f);
		// the harpy's fall ends before the decision its last hit set (20 frames), which would restart its moves and shots
		b6.GetComponent<tk2dSpriteAnimator>().GetClipByName("die").frameCount = 3;
		em.e_boss6 = asset("e_boss6");
		// The rider and its ball prefab are built before the steed stores the rider prefab as fly.
		boss<Boss7Behaviour>("boss7_rider", 0).shot = shotAsset("boss7_ball", "boss7_ball", 0.3f, 0.3f);
		Boss7SteedBehaviour b7 = boss<Boss7SteedBehaviour>("e_boss7", 0);
		b7.fly = asset("boss7_rider");
		// it teleports in before its next decision (30 frames later) so that it shows and can be hit again
		b7.GetComponent<tk2dSpriteAnimator>().GetClipByName("steed_teleport_in").frameCount = 3;
		add<Boss7FireShotBehaviour>("boss7_fire");
		// Three flames with once clips and 0.3 boxes under the fire shot, whose own box is 0.9 x
		// 0.3.
		for (int i = 1; i <= 3; i++) {
			clips("boss7_fire/flame" + i, "flame!");
			hitbox("boss7_fire/flame" + i, 0.3f, 0.3f);
		}
		b7.shot = shotAsset("boss7_fire", "fire", 0.9f, 0.3f);
		em.e_boss7 = asset("e_boss7");
		// Boss 8's body is the mover at e_boss8 with 2.56 x 1.92 art; the head below it is the
		// boss that holds the shot.
		mover<Boss8BodyBehaviour>("e_boss8", -1);
		clips("e_boss8", "body body_low body_high body_firerain die_body!", 2.56f, 1.92f);
		boss<Boss8Behaviour>("e_boss8/head", 0).shot = shotAsset("boss8_shot", "boss8_fireball_idle boss8_firerain_idle boss8_firerain_explode!", 0.3f, 0.3f);
		em.e_boss8 = asset("e_boss8");

		// effects: scene ones hidden until shown, and prefabs
		EffectsContainer ec = add<EffectsContainer>("effects");
		// Scene effects are built under effects and hidden, and each container field takes the
		// hidden object's transform.
		LevelUpEffect lu = add<LevelUpEffect>("effects/level_up");
		clips("effects/level_up", "flash!");
		clips("effects/level_up/text", "text!");
		clips("level_star", "star!", 0.16f, 0.16f);
		lu.levelUp = asset("level_star");
		ec.level_up = hidden("effects/level_up").transform;
		// One looping clip per hero, named as in heroes.
		clips("effects/ghost", string.Join(" ", heroes));
		ec.ghost = hidden("effects/ghost").transform;
		clips("effects/breakArmor", "break!");
		ec.breakArmor = hidden("effects/breakArmor").transform;
		sprite("effects/bossWarning", "boss_warning");
		ec.bossWarning = hidden("effects/bossWarning").transform;
		add<BossDieSequence>("effects/bossDie");
		sprite("effects/bossDie/bonus", "bonus");
		add<BossDiePortrait>("effects/bossDie/portrait");
		sprite("effects/bossDie/portrait", "portrait_knight");
		add<BossDieMessage>("effects/bossDie/message");
		// Eight once clips, one per boss, each with event frame 3.
		clips("effects/bossDie/message", "boss1_text!@3 boss2_text!@3 boss3_text!@3 boss4_text!@3 boss5_text!@3 boss6_text!@3 boss7_text!@3 boss8_text!@3");
		ec.bossDie = hidden("effects/bossDie").transform;
		clips("effects/smoke/smoke1", "smoke!");
		clips("effects/smoke/smoke2", "smoke!");
		ec.smoke = hidden("effects/smoke").transform;
		add<Boss8LightBehaviour>("effects/boss8_light");
		sprite("effects/boss8_light", "boss8_light");
		ec.boss8_light = hidden("effects/boss8_light").transform;
		add<ArrowAnimation>("effects/jump_arrow");
		sprite("effects/jump_arrow", "jump_arrow");
		ec.jump_arrow = hidden("effects/jump_arrow").transform;
		add<TamerExplosionBehaviour>("effects/tamer_mount_hit");
		clips("effects/tamer_mount_hit", "tamer_mount_hit!");
		hitbox("effects/tamer_mount_hit", 1.4f, 0.8f);
		ec.tamer_mount_hit = hidden("effects/tamer_mount_hit").transform;
		add<TeleportBehaviour>("effects/ninja_teleport");
		clips("effects/ninja_teleport", "teleport!");
		for (int i = 1; i <= 3; i++) sprite("effects/ninja_teleport/ninja" + i, "ninja_teleport");
		ec.ninja_teleport = hidden("effects/ninja_teleport").transform;
		add<FireArrowBehaviour>("fx_fire_arrow");
		clips("fx_fire_arrow", "fire!");
		ec.fire_arrow = asset("fx_fire_arrow");
		add<Boss5Mud>("fx_mud");
		clips("fx_mud/mud1", "mud mudworm!");
		clips("fx_mud/mud2", "mud mudworm!");
		ec.mud = asset("fx_mud");
		// clips returns the animator, whose object name equals the path only because these fx
		// objects sit at the root; asset is then called with that name.
		ec.frozeFX = asset(clips("fx_ice", "ice ice_break!").name);
		ec.ruinsTail = asset(clips("fx_trail", "trail!").name);
		add<FlyingStarEffect>("fx_star");
		clips("fx_star", "star", 0.16f, 0.16f);
		ec.star = asset("fx_star");
		add<SparkleBehaviour>("fx_sparkle");
		clips("fx_sparkle", "sparkle_small! sparkle_large!", 0.16f, 0.16f);
		ec.sparkle_small = asset("fx_sparkle");
		ec.tamer_stun = asset(clips("fx_stun", "stun").name);
		add<BloodBehaviour>("fx_blood");
		clips("fx_blood", "blood!");
		ec.blood = asset("fx_blood");
		add<ArmorDebris>("fx_armor");
		clips("fx_armor", "armor armor_wizard!", 0.16f, 0.16f);
		add<Rigidbody2D>("fx_armor");
		ec.armorDebris = asset("fx_armor");
		clips("fx_dirt", "dirt!", 0.16f, 0.16f);
		add<Rigidbody2D>("fx_dirt");
		ec.dirt = asset("fx_dirt");
		sprite("fx_worm", "fx_boss05_debris_a");
		add<Rigidbody2D>("fx_worm");
		ec.wormDebris = asset("fx_worm");
		// ExplosionBehaviour goes on first, so the script is on the object when shotAsset calls
		// asset.
		add<ExplosionBehaviour>("fx_explosion").clip = "explosion";
		ec.explosion = shotAsset("fx_explosion", "explosion!", 1.28f, 1.28f);
		ec.shadowNinja = asset(clips("fx_shadow", "shadow_blink!").name);
		add<StarManager>("stars");

		// the move buttons (touch areas with up and down art) and the pause button
		GameObject moveButtons = obj("buttons");
		// Each row holds the path, the method sent on press and the method sent on release; left
		// and right send an empty name on release.
		string[][] moves = { new[] { "left_btn", "doLeft", "" }, new[] { "right_btn", "doRight", "" }, new[] { "jump_btn", "doJump", "jumpUp" } };
		for (int i = 0; i < 3; i++) {
			string b = "buttons/" + moves[i][0];
			// Left sits at x -3.6, right at -2.06 and jump at 2.52, all at y -2.2.
			obj(b, i < 2 ? -3.6f + 1.54f * i : 2.52f, -2.2f);
			// The click method is empty: these buttons act on press and release instead.
			tk2dUIItem u = button(b, moveButtons, "", 1.2f, 1.2f);
			u.SendMessageOnDownMethodName = moves[i][1];
			u.SendMessageOnUpMethodName = moves[i][2];
			sprite(b + "/ButtonGraphic", moves[i][0]);
			sprite(b + "/ButtonGraphic/down_state", moves[i][0] + "_down");
			// Only the third entry, the jump button, gets jumpBtn true.
			add<OverButton>(b).jumpBtn = i == 2;
		}
		obj("buttons/pause_btn", 4.3f, 2.9f);
		// The pause button sends showPause to game, where GUIManager is.
		button("buttons/pause_btn", game, "showPause", 0.6f, 0.6f);
		sprite("buttons/pause_btn", "pause_btn");
		add<MoveButtonsBehaviour>("buttons");
	}
}
