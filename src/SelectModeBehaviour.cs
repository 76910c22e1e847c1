/*
 * Game mode menu with normal, advanced and boss rush entries. show() activates it and locks or
 * unlocks the advanced and boss buttons from the characters of Game.AvailableMode. Each start
 * method sets the restart level and the mode flags, then loads character select. exit, also
 * reached by Escape, reactivates mainGroup and hides this menu.
 */
using UnityEngine;


public class SelectModeBehaviour : AbstractView {	

	public Transform mainGroup;

	/// <summary>
	/// Pins the exit button to the top-left corner and fills the labels with localized text.
	/// </summary>
	void Start () {	
		ScreenManager.alignTopLeft(transform.FindChild("btnExit"));
		updateText("lblBoss", locale.textByKey("boss_rush"));
		updateText("lblAdvanced", locale.textByKey("advanced"));
		updateText("lblNormal", locale.textByKey("normal"));
		updateText("lblMode", locale.textByKey("game_mode"));
		
	}

	public void Update() {
		if (Input.GetKeyDown(KeyCode.Escape)) {
			exit();
		}
	}
	
	private void exit() {
		mainGroup.gameObject.SetActive(true);
		this.gameObject.SetActive(false);
		SoundManager.PlaySound(SoundManager.TitleAudio.coinPickup);
	}

	private void startNormal() {
		SoundManager.PlaySound(SoundManager.TitleAudio.menuSelect);
		// levelForRestart is 1 for normal, 80 for advanced and 0 for boss rush.
		Game.levelForRestart = 1;	
		Game.isAdvanced = false;
		Game.isBossRush = false;
		ScreenManager.loadScene(ScreenManager.CHAR_SELECT);
	}

	private void startAdvanced() {
		SoundManager.PlaySound(SoundManager.TitleAudio.menuSelect);
		Game.levelForRestart = 80;	
		Game.isAdvanced = true;
		Game.isBossRush = false;
		ScreenManager.loadScene(ScreenManager.CHAR_SELECT);
	}

	private void startBossRush() {
		SoundManager.PlaySound(SoundManager.TitleAudio.menuSelect);
		Game.isAdvanced = false;
		Game.levelForRestart = 0;
		Game.isBossRush = true;
		ScreenManager.loadScene(ScreenManager.CHAR_SELECT);
	}
	
	public void show() {
		this.gameObject.SetActive(true);

		// AvailableMode is read as a flag string: index 1 controls advanced and index 2 controls
		// boss rush, each unlocked only when the character is '1', so the string needs at least
		// three characters. A locked mode gets the locked icon and has its tk2dUIItem disabled.
		if(Game.AvailableMode[1] == '1') {
			updateButtonIcon("btnAdvanced", "btn_mode_advanced");
			tk2dUIItem buttonAdvanced = this.transform.FindChild("btnAdvanced").GetComponent<tk2dUIItem>();
			buttonAdvanced.enabled = true;
		}
		else {
			updateButtonIcon("btnAdvanced", "btn_mode_advanced_locked");
			tk2dUIItem buttonAdvanced = this.transform.FindChild("btnAdvanced").GetComponent<tk2dUIItem>();
			buttonAdvanced.enabled = false;
		}

		if(Game.AvailableMode[2] == '1') {
			updateButtonIcon("btnBoss", "btn_mode_bossrush");
			tk2dUIItem buttonBossRush = this.transform.FindChild("btnBoss").GetComponent<tk2dUIItem>();
			buttonBossRush.enabled = true;
		}
		else {
			updateButtonIcon("btnBoss", "btn_mode_bossrush_locked");
			tk2dUIItem buttonBossRush = this.transform.FindChild("btnBoss").GetComponent<tk2dUIItem>();
			buttonBossRush.enabled = false;
		}
	}
}
