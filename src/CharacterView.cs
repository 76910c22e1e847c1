/*
 * Runs the character select screen. At start it defaults to the knight, dims locked buttons, hides
 * the warning text and hands the ad popup to AdManager. Unlock state comes from digit flags in
 * Game.AvailableChar. A first click on a slot selects it, swapping background, bar and info
 * sprites, refreshing quests and animating that button. A second click on the same slot opens the
 * instruction popup if the character is unlocked. Escape returns to the title unless a popup is
 * showing.
 */
using UnityEngine;

public class CharacterView : AbstractView {
	/// <summary>
	/// Static so other code can mark the thanks popup as open; while true, Escape does not leave
	/// this screen.
	/// </summary>
	public static bool thanksPopupIsActive = false;

	public Transform helpPopup;
	GameObject adPopup;
	Transform cursor;
	Item selectedItem;
	Transform info;

	public string selectedCharacter;

	public override void onStart () {
		base.onStart();
		cursor = transform.FindChild("cursor");
		info = transform.FindChild("char_info");
		Input.simulateMouseWithTouches = true;
		Game.player = "knight";
		selectedCharacter = Game.player;
		FindObjectOfType<QuestView>().showInCharSelect();
		ScreenManager.alignTopLeft(transform.FindChild("btnExit"));
		// The knight is never passed here; checkCharUnlocked always treats it as unlocked.
		setButton("wizard");
		setButton("knave");
		setButton("archer");
		setButton("tamer");
		setButton("ninja");
		visible("txtWarn", false);
		updateText("name", locale.textByKey("select_char"));
		AdManager.initCharselect(GameObject.Find("ad_popup"));
		adPopup = GameObject.Find("ad_popup");
		// The popup is found and passed on before it is deactivated, because GameObject.Find does
		// not return inactive objects; adPopup keeps the reference for the Escape check.
		GameObject.Find("ad_popup").SetActive(false);
		AdManager.showCharSelctAd();

	}

	/// <summary>
	/// Locked buttons are drawn at half alpha and unlocked ones opaque; unlocked characters are
	/// also reported to achievements.
	/// </summary>
	void setButton(string name) {
		Transform btn = transform.FindChild(name);
		tk2dSlicedSprite buttonGraphic = btn.FindChild("ButtonGraphic").gameObject.GetComponent<tk2dSlicedSprite>();
		bool unlocked = checkCharUnlocked(name);
		unlockAchievementAvailableChars(name);
		if (!unlocked) {
			buttonGraphic.color = new Color(1,1,1,0.5f);
		} else {
			buttonGraphic.color = new Color(1,1,1,1f);
		}
	}
	
	void setSprite(Transform btn, string icon) {
		tk2dSlicedSprite buttonGraphic = btn.FindChild("ButtonGraphic").gameObject.GetComponent<tk2dSlicedSprite>();
		buttonGraphic.SetSprite(icon);
	}

	bool checkCharUnlocked(string name) {
		// Index 0 is not read; indices 1 to 5 map to wizard, knave, archer, tamer and ninja, and
		// '1' means unlocked.
		return name == "knight" ||
				(name == "wizard" && Game.AvailableChar[1] == '1') ||
				(name == "knave" && Game.AvailableChar[2] == '1') ||
				(name == "archer" && Game.AvailableChar[3] == '1') ||
				(name == "tamer" && Game.AvailableChar[4] == '1') ||
				(name == "ninja" &&	Game.AvailableChar[5] == '1');
	}

	/// <summary>
	/// Only wizard, knave and archer are reported, as ids 1 to 3.
	/// </summary>
	void unlockAchievementAvailableChars(string name) {
		if (name == "wizard" && checkCharUnlocked(name)) {
			GameModel.GetInstance().achievement.unlockChar(1);
		}
		if (name == "knave" && checkCharUnlocked(name)) {
			GameModel.GetInstance().achievement.unlockChar(2);
		}
		if (name == "archer" && checkCharUnlocked(name)) {
			GameModel.GetInstance().achievement.unlockChar(3);
		}
	}

	void clickSlot(tk2dUIItem btn) {
		Vector3 pos = btn.transform.position;
		// Places the cursor slightly below and in front of the clicked button.
		pos.y = pos.y - 0.1f;
		pos.z = pos.z - 0.1f;
		cursor.position = pos;
		bool unlocked = checkCharUnlocked(btn.name);

		visible("txtWarn", !unlocked);
		// Second click on the selected slot: unlocked characters open the instructions and hide
		// this view, locked ones only play a sound.
		if (selectedCharacter == btn.name) {
			//go to the game
			if (unlocked) {
				Game.player = selectedCharacter;
				helpPopup.gameObject.SetActive(true);
				helpPopup.gameObject.GetComponent<InstructionPopup>().init();
				GameObject.Find("bar").renderer.enabled = false;
				gameObject.SetActive(false);
				SoundManager.PlaySound(FindObjectOfType<CharselectAudio>().menuSelect, 0.5f);
			} else {
				//can´t play char locked
				SoundManager.PlaySound(FindObjectOfType<CharselectAudio>().shopSelect, 0.5f);
			}
		} else {
			// A first click selects even a locked character, which then shows its locked info
			// sprite.
			selectedCharacter = btn.name;
			Game.player = selectedCharacter;
			GameObject.Find("gradient").GetComponent<tk2dSprite>().SetSprite("gradient_bg_" + selectedCharacter);
			GameObject.Find("bar").GetComponent<tk2dSprite>().SetSprite("bar_" + selectedCharacter);
			iTween.MoveFrom(info.gameObject, iTween.Hash("x", 10, "speed", 50));
			tk2dSprite spriteInfo = info.GetComponent<tk2dSprite>();
			if (FindObjectOfType<QuestView>() != null) {
				FindObjectOfType<QuestView>().updateQuests(selectedCharacter);
			}
			if (unlocked) {
				spriteInfo.SetSprite("char_select_bg_" + btn.name);
			} else {
				spriteInfo.SetSprite("char_select_bg_" + btn.name + "_locked");
			}
			SoundManager.PlaySound(FindObjectOfType<CharselectAudio>().shopSelect, 0.5f);
			// Only the selected button plays its walk animation, and only when unlocked; every
			// other button is stopped.
			string[] names = {"knave", "archer", "knight", "tamer", "ninja", "wizard"};
			for (int i = 0; i < names.Length; i++) {
				Transform toCheck = transform.FindChild(names[i]);
				tk2dSpriteAnimator anim = toCheck.FindChild("ButtonGraphic").GetComponent<tk2dSpriteAnimator>();
				if (toCheck.name == selectedCharacter && unlocked) {
					anim.Play("walk");
				} else {
					anim.Stop();
				}
			}

		}
	}
	
	public override void onUpdate () {
		base.onUpdate ();
		if (Input.GetKeyDown(KeyCode.Escape) && !adPopup.gameObject.activeInHierarchy && !thanksPopupIsActive) {
			exit();
		}
	}

	void exit() {
		SoundManager.PlaySound(FindObjectOfType<CharselectAudio>().coinPickup);
		ScreenManager.loadScene(ScreenManager.TITLE);
	}

	public void unlock(string hero) {
		// Re-runs setButton so a newly unlocked hero is drawn at full alpha.
		setButton(hero);
	}
}
