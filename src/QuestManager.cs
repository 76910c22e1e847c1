/*
 * Routes gameplay events to whichever quests are active in three separate slots: the global quest,
 * the current character's quest (looked up by Game.player) and the boss quest. Each slot is
 * fetched from GameModel's quest store on every call. Each public handle method is an event hook.
 * It reads the active ids, tests conditions specific to that event, and then advances the quest
 * with doStep, finishes a tier with completeTier, or forwards the event to a per-quest helper held
 * in a field. Helpers for quests with their own state are built once in the constructor, except
 * quest179, a component attached by runTimerQuests and used later by handleNinjaProtection.
 */
using UnityEngine;
using System.Collections.Generic;

public class QuestManager
{
	/// <summary>
	/// While true, handleBossDefeat skips the no-damage boss quests 42 to 49; the character quest
	/// checks that follow it still run.
	/// </summary>
	public bool damagedInBossAttack = false; //used in boss quests
	/// <summary>
	/// Helper objects for quests that need their own state; each one receives events only while its
	/// quest id is active in the slot being checked.
	/// </summary>
	private Quest9 quest9;
	private Quest11 quest11;
	private Quest82 quest82;
	private Quest85 quest85;
	private Quest86 quest86;
	private Quest87 quest87;
	private Quest88 quest88;
	/// <summary>
	/// Keys are the ids of weapons the player has killed with during global quest 31; only the
	/// number of distinct keys is read, and every stored value stays 0.
	/// </summary>
	private Dictionary<int, int> killByWeapon = new Dictionary<int, int>();
	private Quest92 quest92;
	private Quest107 quest107;
	private Quest108 quest108;
	private Quest110 quest110;
	private Quest123 quest123;
	private Quest124 quest124;
	private Quest127 quest127;
	private Quest129 quest129;
	private Quest130 quest130;
	private Quest133 quest133;
	private Quest146 quest146;
	private Quest147 quest147;
	private Quest150 quest150;
	private Quest153 quest153;
	private Quest156 quest156;
	private Quest157 quest157;
	private Quest170 quest170;
	private Quest171 quest171;
	private Quest173 quest173;
	private Quest175 quest175;
	private Quest176 quest176;
	private Quest178 quest178;
	/// <summary>
	/// Not set by the constructor; it is assigned only when runTimerQuests finds character quest
	/// 179 active.
	/// </summary>
	private Quest179 quest179;
	
	/// <summary>
	/// Each id passed here equals the number in the class name, so each helper is bound to the
	/// quest id that routes events to it.
	/// </summary>
	public QuestManager ()
	{
		quest9 = new Quest9 (9);
		quest11 = new Quest11 (11);
		quest82 = new Quest82 (82);
		quest85 = new Quest85 (85);
		quest86 = new Quest86 (86);
		quest87 = new Quest87 (87);
		quest88 = new Quest88 (88);
		quest92 = new Quest92 (92);
		quest107 = new Quest107 (107);
		quest108 = new Quest108 (108);
		quest110 = new Quest110 (110);
		quest123 = new Quest123 (123);
		quest124 = new Quest124 (124);
		quest127 = new Quest127 (127);
		quest129 = new Quest129 (129);
		quest130 = new Quest130 (130);
		quest133 = new Quest133 (133);
		quest146 = new Quest146 (146);
		quest147 = new Quest147 (147);
		quest150 = new Quest150 (150);
		quest153 = new Quest153 (153);
		quest156 = new Quest156 (156);
		quest157 = new Quest157 (157);
		quest170 = new Quest170 (170);
		quest171 = new Quest171 (171);
		quest173 = new Quest173 (173);
		quest175 = new Quest175(175);
		quest176 = new Quest176(176);
		quest178 = new Quest178(178);
	}
	
	/// <summary>
	/// Attaches time-driven quest components to go for the active global quest (14 or 27) and
	/// character quest (103, 112, 151 or 179). All but Quest179 are started at once; Quest179 is
	/// only stored, and handleNinjaProtection starts and stops it later.
	/// </summary>
	public void runTimerQuests (GameObject go)
	{
		QuestItem quest = GameModel.GetInstance ().quest.getGlobalQuest ();
		switch (quest.id) {
		case 14:
			Quest14 q14 = go.AddComponent<Quest14> ();
			q14.start ();
			break;
		case 27:
			Quest27 q27 = go.AddComponent<Quest27> ();
			q27.start ();
			break;
		}
		// The same local is reused for the character quest once the global quest's switch has run.
		quest = GameModel.GetInstance ().quest.getCharQuest (Game.player);
		switch (quest.id) {
		case 103:
			Quest103 q103 = go.AddComponent<Quest103> ();
			q103.start ();
			break;
		case 112:
			Quest112 q112 = go.AddComponent<Quest112> ();
			q112.start ();
			break;
		case 151:
			Quest151 q151 = go.AddComponent<Quest151> ();
			q151.start ();
			break;
		case 179:
			quest179 = go.AddComponent<Quest179>();
			break;
		}
	}
	
	/// <summary>
	/// Called per enemy kill; it checks the global quest, then the character quest, then the boss
	/// quest, so one kill can advance up to one quest in each slot.
	/// </summary>
	public void handleKillEnemy (Transform enemy)
	{
		// Fetched before the switches because global quest 31, character quests 54 and 172, and
		// the weapon table below all compare the held weapon's id.
		Item weapon = Game.playerControl ().getItem ();
		QuestItem quest = GameModel.GetInstance ().quest.getGlobalQuest ();
		switch (quest.id) {
		case 1://standart
			if (enemy.tag == EnemyStatic.SLIME) {
				quest.doStep ();
			}
			break;	
		case 2://standart
			if (enemy.tag == EnemyStatic.SPOOKY) {
				quest.doStep ();
			}
			break;
		case 3://standart
			if (enemy.tag == EnemyStatic.PHANTOM) {
				quest.doStep ();
			}
			break;
		case 4://slimelike
			if (enemy.tag == EnemyStatic.SLIME && enemy.gameObject.GetComponent<SlimeBehaviour>().lvl == "4") {
				quest.doStep ();
			}
			break;
		case 5://standart
			if (enemy.tag == EnemyStatic.ZOMBIE) {
				quest.doStep ();
			}
			break;
		case 17://standart
			if (enemy.tag == EnemyStatic.GRAVE && !enemy.gameObject.GetComponent<GraveBehaviour>().firstShot) {
				quest.doStep ();
			}
			break;
		case 16://standart
			if (enemy.tag == EnemyStatic.POT && !enemy.gameObject.GetComponent<PotBehaviour>().firstShot) {
				quest.doStep ();
			}
			break;
		case 9:
			quest9.handle(enemy);
			break;
		case 11:
			quest11.handle (enemy);
			break;
		case 23:
			if (enemy.name == "chest") {
				quest.doStep ();
			}
			break;
		case 26:
			if (enemy.tag == EnemyStatic.COUATL) {
				if (enemy.transform.position.y < 0.6f) {
						quest.doStep ();
				}	
			}
			break;
		case 31:
			// Adding a key only for a new weapon id makes the dictionary size the count of
			// distinct weapons used, and a repeat weapon adds nothing. The count is checked on
			// every kill, so the tier completes whenever it is exactly 10 and the player is not
			// tamer.
			if (!killByWeapon.ContainsKey (weapon.id)) {
				killByWeapon.Add (weapon.id, 0);
			}
				
			if (killByWeapon.Count == 10) {
				if (Game.player != "tamer") {
					quest.completeTier ();
				}
			}
			break;
		default:
			break;
		}
		
		quest = GameModel.GetInstance ().quest.getCharQuest (Game.player);
		if (weapon != null) {
			// These are parallel tables: questIds[i] is the character quest that counts kills with
			// weapon weaponIds[i]. For example, quest 73 sits at index 9 and pairs with weapon 11,
			// so a kill with weapon 11 steps quest 73 only. Both tables hold 45 entries, so an
			// edit must keep them aligned index for index.
			int[] questIds = new int[]{ 62, 63, 64, 65, 66, 67, 68, 69, 70, 73, 74, 75, 76, 77, 78, 79, 80, 81, 94, 95, 96, 97, 98, 99, 100, 101, 102, 114, 115, 116, 117, 118, 119, 120, 121, 122, 160, 161, 162, 163, 164, 165, 166, 167, 168 };
			int[] weaponIds = new int[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 11, 12, 13, 14, 15, 16, 17, 18, 19, 21, 22, 23, 24, 25, 26, 27, 28, 29, 31, 32, 33, 34, 35, 36, 37, 38, 39, 51, 52, 53, 54, 55, 56, 57, 58, 59 };
			for (int i = 0; i < questIds.Length; i++) {
				if (questIds[i] == quest.id && weaponIds[i] == weapon.id) {
					// For the wizard, a kill counts only if the enemy's affectedSpell equals the
					// weapon id; other characters count any kill made while holding the paired
					// weapon.
					if (Game.player == "wizard") {
						if (enemy.GetComponent<EnemyBehaviour>() != null && enemy.GetComponent<EnemyBehaviour>().affectedSpell == weapon.id) {
							quest.doStep ();	
						}
					} else {
						quest.doStep ();
					}
					// Stops at the first matching pair; each quest id appears once in the table.
					break;
				}
			}			
		}
		// May be null for enemies without EnemyBehaviour, so every case below that reads
		// affectedSpell or defeatBy first tests behavour.
		EnemyBehaviour behavour = enemy.GetComponent<EnemyBehaviour>();
		// quest still holds the character quest here, fetched before the weapon table.
		switch (quest.id) {
		case 52:
			if (enemy.name == EnemyStatic.SKULL_SHOT) {
				quest.doStep ();
			}
			break;
		case 53:
			if (behavour && behavour.affectedSpell == WizardControl.SPELL_CHAIN_LIGHT) {
				quest.doStep ();
			}
			break;
		case 54:
		case 172:
			// Quests 54 and 172 share this check: the dragon must die while the held weapon id is
			// -4.
			if (enemy.name == "dragon") {
				if (weapon.id == -4) {
					quest.completeTier ();
				}
			}
			break;
		case 82:
			quest82.handle(enemy);
			break;
		case 85:
			quest85.handle(enemy);
			break;
		case 86:
			quest86.handle(enemy);
			break;
		case 88:
			quest88.handle(enemy);
			break;
		case 92:
			quest92.handle(enemy);
			break;
		case 104:
			if (behavour && behavour.affectedSpell == WizardControl.SPELL_CHAIN_LIGHT) {
				quest.doStep ();
			}
			break;
		case 106:
			if (behavour && behavour.defeatBy == "rear") {
				quest.doStep();
			}
			break;
		case 107:
			quest107.handle(enemy);
			break;
		case 108:
			quest108.handle(enemy);
			break;
		case 123:
			quest123.handle(enemy);
			break;
		case 124:
			quest124.handle(enemy);
			break;
		case 129:
			quest129.handle(enemy);
			break;
		case 130:
			quest130.handle(enemy);
			break;
		case 132:
			// defeatBy is matched as a substring with IndexOf, here and in cases 135 to 145, 169
			// and 177, so any defeatBy value containing the key counts wherever the key appears.
			if (behavour && behavour.defeatBy.IndexOf("arrow") > -1 && enemy.tag == EnemyStatic.NIGHTMARE) {
				quest.doStep ();
			}
			break;
		case 133:
			quest133.handle(enemy);
			break;
		case 135:
			if (behavour && behavour.defeatBy.IndexOf("slime_") > -1) {
				quest.doStep ();
			}
			break;
		case 136:
			if (behavour && behavour.defeatBy.IndexOf("slime2") > -1) {
				quest.doStep ();
			}
			break;
		case 137:
			if (behavour && behavour.defeatBy.IndexOf("slime3") > -1) {
				quest.doStep ();
			}
			break;
		case 138:
			if (behavour && behavour.defeatBy.IndexOf("slime4") > -1) {
				quest.doStep ();
			}
			break;
		case 139:
			if (behavour && behavour.defeatBy.IndexOf("zombie") > -1) {
				quest.doStep ();
			}
			break;
		case 140:
			if (behavour && behavour.defeatBy.IndexOf("nightmare") > -1) {
				quest.doStep ();
			}
			break;
		case 141:
			if (behavour && behavour.defeatBy.IndexOf("spooky_") > -1) {
				quest.doStep ();
			}
			break;
		case 142:
			if (behavour && behavour.defeatBy.IndexOf("spooky2") > -1) {
				quest.doStep ();
			}
			break;
		case 143:
			if (behavour && behavour.defeatBy.IndexOf("shot_e_couatl_") > -1) {
				quest.doStep ();
			}
			break;
		case 144:
			if (behavour && behavour.defeatBy.IndexOf("shot_e_couatl2") > -1) {
				quest.doStep ();
			}
			break;
		case 145:
			if (behavour && behavour.defeatBy.IndexOf("ghost") > -1) {
				quest.doStep ();
			}
			break;
		case 146:
			quest146.handle(enemy);
			break;
		case 147:
			quest147.handle(enemy);
			break;
		case 150:
			quest150.handle(enemy);
			break;
		case 157:
			quest157.handle(enemy);
			break;
		case 169:
			if (behavour && behavour.defeatBy.IndexOf("ninjalog") > -1) {
				quest.doStep ();
			}
			break;
		case 171:
			quest171.handle(enemy);
			break;
		case 173:
			quest173.handle(enemy);
			break;
		case 175:
			quest175.handle(enemy);
			break;
		case 176:
			quest176.handle(enemy);
			break;
		case 177:
			if (enemy.tag == EnemyStatic.COUATL && behavour && behavour.defeatBy.IndexOf("ninjaspell") > -1) {
				// Reads the held weapon again. The tier completes only for a Couatl whose defeatBy
				// contains ninjaspell while FIREFOX_SCROLL or NINJA_BOMB is held.
				int weaponId = Game.playerControl().getItem().id;
				if (weaponId == NinjaControl.FIREFOX_SCROLL || weaponId == NinjaControl.NINJA_BOMB) {
					quest.completeTier();
				}
			}
			break;
		case 178:
			quest178.handle(enemy);
			break;
		default:
			break;
		}
		
		// Boss quest slot. bossBehaviour is null for ordinary enemies, and cases 34 and 40 test it
		// before reading startTime.
		quest = GameModel.GetInstance().quest.getBossQuest();
		AbstractBossBehaviour bossBehaviour = enemy.GetComponent<AbstractBossBehaviour>();
		switch (quest.id) {
		case 34:
			if (bossBehaviour && enemy.name == "minotaur") {
				// Elapsed time is converted to minutes and compared with the tier count. With a
				// tier count of 3, a kill 150 seconds after startTime gives 2.5 <= 3 and completes
				// the tier, while 200 seconds gives 3.33 and does not.
				if ((Time.time - bossBehaviour.startTime)/60f <= quest.getTierCount()) {
					quest.completeTier ();
				}
			}
			break;
		case 36:
			// Counts the Boss3Behaviour objects in the scene at the moment of the kill; the tier
			// completes only when exactly 7 exist.
			if (GameObject.FindObjectsOfType<Boss3Behaviour>().Length == 7) {
				quest.completeTier ();
			}
			break;
		case 37:
			if (enemy.name == EnemyStatic.PELORIA_SPORES) {
				quest.doStep ();
			}
			break;
		case 38:
			if (enemy.name == EnemyStatic.BABY_WORM) {
				quest.doStep ();	
			}
			break;
		case 40:
			// Unlike case 34, the rider's time is compared in seconds: a tier count of 90 needs
			// the kill within 90 seconds of startTime.
			if (bossBehaviour && enemy.name == "rider" && Time.time - bossBehaviour.startTime <= quest.getTierCount ()) {
				quest.completeTier ();
			}
			break;
		}
	}
	

	/// <summary>
	/// Completes global quest 13 whenever the tavern reports a skin; the method takes no event
	/// data.
	/// </summary>
	public void handleGameskinQuest ()
	{
		QuestItem quest = GameModel.GetInstance ().quest.getGlobalQuest ();
		if (quest.id == 13 && GameModel.GetInstance().tavern.hasSkin()) {
			quest.completeTier();
		}
	}
	
	/// <summary>
	/// Quest 6 needs slayin to equal the tier count exactly, so a combo of 6 does not meet a tier
	/// count of 5. Quest 30 only needs the player's scoreMultiplier to reach the tier count.
	/// </summary>
	public void handleComboQuest(int slayin)
	{
		QuestItem quest = GameModel.GetInstance ().quest.getGlobalQuest ();
		if (quest.id == 6) {
			if (quest.getTierCount () == slayin) {
				quest.completeTier ();
			}
		} else if (quest.id == 30) {
			if (quest.getTierCount () <= GameModel.GetInstance ().player.scoreMultiplier) {
				quest.completeTier ();
			}
		}
	}
	
	public void handleGold(int gold, int amount)
	{
		QuestItem quest = GameModel.GetInstance ().quest.getGlobalQuest ();
		if ( quest.id == 7) {
			if (gold >= quest.getTierCount ()) {
				quest.completeTier ();
			}
		}
	}
	
	public void handleGoldOnGround ()
	{
		QuestItem quest = GameModel.GetInstance ().quest.getCharQuest (Game.player);
		if (quest.id == 109) {
			// Counts GOLD and BIG_GOLD coins currently in the scene, one each. With a tier count
			// of 5, three GOLD and two BIG_GOLD coins complete the tier.
			CoinBehaviour[] coins = MonoBehaviour.FindObjectsOfType<CoinBehaviour>();
			int count = 0;
			foreach (CoinBehaviour coin in coins) {
				if (coin.Type == CoinBehaviour.GOLD || coin.Type == CoinBehaviour.BIG_GOLD) {
					count++;
				}
			}
			if (count >= quest.getTierCount ()) {
				quest.completeTier ();
			}
		}
	}
	
	/// <summary>
	/// Quest 110 forwards to its helper for any coin type; quest 105 steps only for BIG_GOLD.
	/// </summary>
	public void handleGoldForLife (int type)
	{
		QuestItem quest = GameModel.GetInstance ().quest.getCharQuest (Game.player);
		if (quest.id == 110) {
			quest110.handle ();
		}
		if (quest.id == 105 && type == CoinBehaviour.BIG_GOLD) {
			quest.doStep ();
		}
	}
	 
	/// <summary>
	/// Global quests 8, 10, 12 and 29 complete only when the new level equals the tier count
	/// exactly. Quests 8, 10 and 29 additionally need isBuyMeat, isGetHit and
	/// GUIManager.isStoreOpened, respectively, to be false.
	/// </summary>
	public void handleLevelUp ()
	{
		QuestItem quest = GameModel.GetInstance ().quest.getGlobalQuest ();
		switch (quest.id) {
		case 8:
			if (quest.getTierCount () == Game.level) {
				if (!Game.playerControl ().isBuyMeat) {
					quest.completeTier();
				}
			}
			break;
		case 10:
			if (quest.getTierCount () == Game.level) {
				if(!Game.playerControl().isGetHit)  {
					quest.completeTier();
				}
			}
			break;
		case 12:
			if (quest.getTierCount () == Game.level) {
				quest.completeTier ();
			}
			break;
		case 29:
			if (quest.getTierCount () == Game.level) {
				if(!GUIManager.isStoreOpened) {
					quest.completeTier();
				}
			}
			break;
		}
		quest = GameModel.GetInstance ().quest.getCharQuest (Game.player);
		switch (quest.id) {
		case 57:
			quest.doStep();
			break;
		case 58:
			// The levels gained since the armor purchase must reach the tier count while that
			// armor is worn. With armorBuyOnLevel 4, level 7 and tier count 3, 3 <= 3 holds, so
			// wearing armor 71 completes quest 58. Quests 59, 60 and 89 apply the same rule to
			// armor 72, 73 and 80.
			if (quest.getTierCount () <= Game.level - Game.playerControl ().armorBuyOnLevel) {
				if (Game.playerControl ().getArmor ().id == 71) {
					quest.completeTier();
				}
			}
			break;
		case 59:
			if (quest.getTierCount () <= Game.level - Game.playerControl ().armorBuyOnLevel) {
				if (Game.playerControl ().getArmor ().id == 72) {
					quest.completeTier();
				}
			}
			break;
		case 60:
			if (quest.getTierCount () <= Game.level - Game.playerControl ().armorBuyOnLevel) {
				if (Game.playerControl ().getArmor ().id == 73) {
					quest.completeTier();
				}
			}
			break;
		case 61:
			if (quest.getTierCount () == Game.level) {
				// The as cast yields null for any other control type, so this case needs a
				// KnightControl player and case 128 an ArcherControl one.
				if (!(Game.playerControl () as KnightControl).isBuyArmor) {
					quest.completeTier();
				}
			}
			break;
		case 89:
			if (quest.getTierCount () <= Game.level - Game.playerControl ().armorBuyOnLevel) {
				if (Game.playerControl ().getArmor ().id == 80) {
					quest.completeTier();
				}
			}
			break;
		case 128:
			if (quest.getTierCount () == Game.level) {
				if (!(Game.playerControl () as ArcherControl).firstShoot) {
					quest.completeTier();
				}
			}
			break;
		case 153:
			// Saves the helper's state on every tenth level: 10, 20, 30 and so on.
			if (Game.level % 10 == 0) {
				quest153.saveState();
			}
			break;
		case 157:
			quest157.checkLevel (Game.level);
			break;
		}
	}
	
	public void handleBossDefeat (Transform enemy)
	{
		QuestItem quest = GameModel.GetInstance ().quest.getBossQuest ();
		string enemyName = enemy.name;
		// Each no-damage quest from 42 to 49 pairs with one boss name, and only the pair matching
		// the active id can complete.
		if (!damagedInBossAttack) {
			if (quest.id == 42 && enemyName == "minotaur"
				|| quest.id == 43 && enemyName == "imp"
				|| quest.id == 44 && enemyName == "royalslime"
				|| quest.id == 45 && enemyName == "perloria"
				|| quest.id == 46 && enemyName == "worm"
				|| quest.id == 47 && enemyName == "harpy"
				|| quest.id == 48 && enemyName == "rider"
				|| quest.id == 49 && enemyName == "dragon") {
				quest.completeTier();
			}
		}
		// Character quests are checked whatever damagedInBossAttack holds.
		quest = GameModel.GetInstance ().quest.getCharQuest (Game.player);
		if (quest.id == 125 && enemyName == "imp") {
			if (!enemy.GetComponent<EnemyBehaviour>().firstShot) {
				quest.completeTier();
			}
		} else if (quest.id == 126 && enemyName == "harpy") {
			if (!enemy.GetComponent<EnemyBehaviour>().firstShot) {
				quest.completeTier();
			}
		} else if (quest.id == 152) {
			// The as cast yields null unless the player control is a TamerControl.
			if ((Game.playerControl() as TamerControl).mounted) {
				quest.completeTier();
			}
		} else if (quest.id == 153) {
			quest153.handle();
		} else if (quest.id == 154) {
			// The boss name is matched by substring here, so any name containing royalslime
			// counts, provided defeatBy contains e_slime.
			if (enemyName.IndexOf("royalslime") > -1 && enemy.GetComponent<EnemyBehaviour>().defeatBy.IndexOf("e_slime") > -1) {
				quest.completeTier();
			}
		}
	}

	public void handleDodgeQuest(AbstractMoveEntity script) {
		QuestItem quest = GameModel.GetInstance().quest.getGlobalQuest();
		switch (quest.id) {
		case 15:
			if (script is SkullShotBehaviour) {
				quest.doStep();
			}
			break;
		case 18:
			if (script is TentonBehaviour) {
				quest.doStep();
			}
			break;
		case 19:
			if (script is SpikewallBehaviour) {
				quest.doStep();
			}
			break;
		case 28:
			if (script is GhostBehaviour) {
				quest.doStep();
			}
			break;			
		}
		quest = GameModel.GetInstance ().quest.getCharQuest (Game.player);
		switch (quest.id) {
		case 91:
			if (script is SkullShotBehaviour || script is TentonBehaviour || script is FireballShotBehaviour) {
				quest.doStep();
			}
			break;
		case 174:
			if (script is SkullShotBehaviour) {
				quest.doStep();
			}
			break;
		}
	}
	
	public void handleBuying(Item item)
	{
		QuestItem quest = GameModel.GetInstance ().quest.getGlobalQuest ();
		switch (quest.id) {
		case 20:
			if (item.isArmor()) {
				quest.completeTier();
			}
			break;
		case 21:
			if (item.id == 73 || item.id == 78 || item.id == 83 || item.id == 89 || item.id == 94 || item.id == 98) {
				quest.completeTier();
			}
			break;
		case 22:
			// Passes the item's cost to doStep instead of making the plain call used elsewhere.
			quest.doStep(item.cost);
			break;
		case 24:
			if(item.id < 60) {
				quest.completeTier();
			}
			break;
		case 25:
			if (item.id == 39 || item.id == 29 || item.id == 59) {
				quest.completeTier();
			}
			break;
		}
		quest = GameModel.GetInstance ().quest.getCharQuest (Game.player);
		switch (quest.id) {
		case 55:
			{
				Item weapon = Game.playerControl().getItem();
				Item armor = Game.playerControl().getArmor();
				// Accepts either order of purchase: buying armor 72 while holding weapon 3 or 6,
				// or buying weapon 3 or 6 while wearing armor 72.
				if ((item.id == 72 && (weapon.id == 3 ||weapon.id == 6))
				    || (armor.id == 72 && (item.id == 3 ||item.id == 6))) {
					quest.completeTier();
				}
			}
			break;
		}
	}
	
	/// <summary>
	/// Pairs with handleBossHit. That method steps quests 35 and 39 on hits from imp and harpy,
	/// while this one restarts their current tier unless the quest is already complete in this
	/// game.
	/// </summary>
	public void resetBossHit(string name, int life) {
		QuestItem quest = GameModel.GetInstance().quest.getBossQuest();
		switch (quest.id) {
		case 35:
			if (name == "imp" && !quest.isCompleteInGame()) {
				quest.resetCurentTier();
			}
			break;
		case 39:
			if (name == "harpy" && !quest.isCompleteInGame()) {
				quest.resetCurentTier();
			}
			break;			
		}
	}
	
	public void handleBossHit(string name, int life) {
		QuestItem quest = GameModel.GetInstance().quest.getBossQuest();
		switch (quest.id) {
		case 35:
			if (name == "imp") {
				quest.doStep();
			}
			break;
		case 39:
			if (name == "harpy") {
				quest.doStep();
			}
			break;			
		case 41:
			if (name == "dragon") {
				quest.completeTier();
			}
			break;			
		}
	}
	
	public void handleBreakArmor() {
		QuestItem quest = GameModel.GetInstance ().quest.getCharQuest (Game.player);
		if (quest.id == 51) {
			quest.doStep();
		} else if (quest.id == 90 && Game.playerControl().getArmor().id == 80) {
			quest.doStep();
		}
	}

	public void handleAcidProtect() {
		QuestItem quest = GameModel.GetInstance ().quest.getCharQuest (Game.player);
		if (quest.id == 56) {
			quest.doStep();
		}
	}
	
	public void handleJump() {
		QuestItem quest = GameModel.GetInstance ().quest.getCharQuest (Game.player);
		// Quest 57 gains a step on each level-up in handleLevelUp, and any jump calls init on it
		// here.
		if (quest.id == 71 || quest.id == 111) {
			quest.doStep();
		}
		if (quest.id == 57) {
			quest.init();
		}
	}
	
	public void handleFrozeEnemy(Transform enemy) {
		QuestItem quest = GameModel.GetInstance ().quest.getCharQuest (Game.player);
		EnemyBehaviour script = enemy.GetComponent<EnemyBehaviour>();
		if (script) {
			if (script.affectedSpell == WizardControl.SPELL_ICE || script.affectedSpell == WizardControl.SPELL_ICE_STORM) {
				// Ice spells split by target: quest 83 counts frozen enemies whose tag isFly
				// rejects, and quest 84 counts those it accepts.
				if (quest.id == 83 && !EnemyStatic.isFly(enemy.tag)) {
					quest.doStep();
				} else if (quest.id == 84  && EnemyStatic.isFly(enemy.tag)) {
					quest.doStep();
				}
			} else if (script.affectedSpell == WizardControl.SPELL_WHISPER && quest.id == 87) {
				quest87.handle(enemy);
			}
		}
	}
	
	public void handleArrow() {
		QuestItem quest = GameModel.GetInstance ().quest.getCharQuest (Game.player);
		if (quest.id == 131) {
			quest.doStep();
		}
	}
	
	public void handleStuntEnemy() {
		QuestItem quest = GameModel.GetInstance ().quest.getCharQuest (Game.player);
		if (quest.id == 158) {
			quest.doStep();
		}
	}
	
	public void handleNinjaJump() {
		QuestItem quest = GameModel.GetInstance ().quest.getCharQuest (Game.player);
		// Forwards to the helper's own doStep rather than the QuestItem's.
		if (quest.id == 173) {
			quest173.doStep();
		}
	}
	
	public void handleNinjaProtection(bool start) {
		QuestItem quest = GameModel.GetInstance ().quest.getCharQuest (Game.player);
		// The helper test uses Unity's object truthiness, so nothing happens until runTimerQuests
		// has attached Quest179.
		if (quest.id == 179 && quest179) {
			if (start) {
				quest179.start ();
			} else {
				quest179.stop ();
			}
		}
	}

	public void handleCatchMount(Transform enemy) {
		QuestItem quest = GameModel.GetInstance ().quest.getCharQuest (Game.player);
		int weapon = Game.playerControl().getItem().id;
		if (quest.id == 148) {
			if (weapon == TamerControl.DART && EnemyStatic.isFly(enemy.tag)) {
				quest.doStep();
			}
		} else if (quest.id == 149) {
			if (weapon == TamerControl.BOLA && enemy.tag == EnemyStatic.ZOMBIE) {
				quest.doStep();
			}
		} else if (quest.id == 155) {
			// Quest 155 counts catches of enemies whose tag isTamable rejects, with any weapon.
			if (!EnemyStatic.isTamable(enemy.tag)) {
				quest.doStep();
			}
		}
	}
	
	public void handleMount(string name) {
		QuestItem quest = GameModel.GetInstance ().quest.getCharQuest (Game.player);
		if (quest.id == 156) {
			quest156.handle(name);
		}
	}
	
	public void handleDragonScale() {
		QuestItem quest = GameModel.GetInstance ().quest.getGlobalQuest ();
		if (quest.id == 32) {
			quest.doStep();
		}
	}
	
	public void handleFoxSlash(string attack) {
		QuestItem quest = GameModel.GetInstance ().quest.getCharQuest (Game.player);
		if (quest.id == 170) {
			quest170.handle(attack);
		}
	}
	
	public void handleGoldenArrow(bool isGolden) {
		QuestItem quest = GameModel.GetInstance ().quest.getCharQuest (Game.player);
		if (quest.id == 127) {
			quest127.handle(isGolden);
		}
	}
	
	/// <summary>
	/// Leaving the mount resets the quest 147 helper, which also receives kills through
	/// handleKillEnemy.
	/// </summary>
	public void tamerDismount() {
		QuestItem quest = GameModel.GetInstance ().quest.getCharQuest (Game.player);
		if (quest.id == 147) {
			quest147.reset();
		}
	}
}
