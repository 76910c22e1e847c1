/*
 * Chooses and starts the background music for a level and holds the clips for its sound effects.
 * On start, boss rush runs loop the first boss rush track at once. Other runs use a saved
 * preference to pick one of two intro and loop pairs, play the intro, then loop the track once the
 * intro ends.
 */
using UnityEngine;

public class GameAudio : AbstractAudio {
	public AudioClip bg1;
	public AudioClip bg2;
	public AudioClip bossRush1;
	public AudioClip bossRush2;
	public AudioClip bossRush3;
	public AudioClip bossRush4;
	public AudioClip bg1intro;
	public AudioClip bg2intro;
	public AudioClip bgSound;
	public AudioClip gameShop;
	public AudioClip bossTheme;
	public AudioClip finalBossTheme;

	public AudioClip gameOver;
	public AudioClip enemyHurt;
	public AudioClip enemyHurtShort;
	public AudioClip playerHurt;
	public AudioClip shopSelect;
	public AudioClip menuSelect;
	public AudioClip shopBuy;
	public AudioClip shopExit;
	public AudioClip levelUp;
	public AudioClip playerDie;

	//level sounds
	public AudioClip dirtRumble;
	public AudioClip ghostAppear;
	public AudioClip metalCrash;
	public AudioClip puddleSplash;
	public AudioClip nightmareAttack;
	public AudioClip nightmareGallop;
	public AudioClip graveShot;
	public AudioClip harpyDive;
	public AudioClip bossDefeated;
	public AudioClip finalBossDefeated;

	//other enemy sounds
	public AudioClip harpyShot;
	public AudioClip dragonRoar;
	public AudioClip flameShot;
	public AudioClip flameExplode;

	public AudioClip bossAppear;
	public AudioClip boss1Crash;
	public AudioClip boss1Dash;
	public AudioClip impShot;
	public AudioClip wizardWind;
	public AudioClip shurikenHit;
	public AudioClip coinLgPickup;
	public AudioClip coinPickup;
	public AudioClip itemPickup;
	public AudioClip chestOpen;
	public AudioClip fameBlip;

	protected override void onStart() {
		base.onStart();

		if (Game.isBossRush) {
			bgSound = bossRush1;
			playBG();
		} else {
			// A preference value of 1 selects the first pair; any other value selects the second.
			AudioClip bgIntro = PrefsManager.getBgSound() == 1 ? bg1intro : bg2intro;
			bgSound = PrefsManager.getBgSound() == 1 ? bg1 : bg2;

			// Music starts unless level+1 is a multiple of ten at level 80 or below: level 9 gives
			// 10 and plays nothing, while level 89 plays.
			if ((Game.level+1) % 10 != 0 || Game.level > 80) {
				SoundManager.PlaySound(bgIntro, 1f);
				// The loop is called by name after a delay equal to the intro length, so renaming
				// playBG breaks this silently.
				Invoke("playBG", bgIntro.length);
			}
		}
	}

	public void playBG() {
		if (Game.isBossRush) {
			// Levels not listed, such as 15, keep the track already set.
			if (Game.level == 0)
				bgSound = bossRush1;
			if (Game.level == 10 || Game.level == 20)
				bgSound = bossRush2;
			if (Game.level == 30 || Game.level == 40)
				bgSound = bossRush3;
			if (Game.level == 50 || Game.level == 60 || Game.level == 70)
				bgSound = bossRush4;
		}

		SoundManager.PlayLoopSound(bgSound);
	}

	void Update() {
	
	}
}
