/*
 * Shows how-to-play text and images for Game.player, with arrow positions set per locale. A click
 * anywhere outside the top-left exit corner resets quest and store, restores the restart level,
 * picks the starting weapon and loads the game scene. Escape returns to the main view.
 */
using UnityEngine;

public class InstructionPopup : AbstractView {
	public Transform mainView;

	void Start() {
		ScreenManager.alignTopLeft(transform.FindChild("btnExit"));
	}

	public void init() {
		updateText("title", locale.textByKey("how_to_play_" + Game.player));
		string line1 = locale.textByKey("how_to_play_line1");
		line1 = line1.Replace("<n>", "       ");
		updateText("line1", line1);
		string charName = string.Empty;
		// Knight and knave share the base line2 and line3 keys; others add a suffix, so wizard
		// reads how_to_play_line2_wizard.
		if (Game.player != "knight" && Game.player != "knave") {
			charName = "_" + Game.player;
		}
		updateText("line2", locale.textByKey("how_to_play_line2"+charName));
		updateText("line3", locale.textByKey("how_to_play_line3"+charName));
		updateText("line4", locale.textByKey("how_to_play_line4"));
		updateImage("instruction_img1", "instructions_" + Game.player + "01");
		updateImage("instruction_img2", "instructions_" + Game.player + "02");
		// Arrow x positions per locale code; CurrentLocale must be one of these six keys or the
		// lookup throws.
		var arrowLeftX = new System.Collections.Generic.Dictionary<string, float>() { 
			{"en", -1.57f},
			{"fr", -1.42f}, 
			{"ge", -1.88f},
			{"it", -1.61f}, 
			{"pt", -1.18f},
			{"sp", -1.45f}
		};
		var arrowRightX = new System.Collections.Generic.Dictionary<string, float>() { 
			{"en", -0.56f},
			{"fr", -0.6f}, 
			{"ge", -0.88f},
			{"it", -0.92f}, 
			{"pt", -0.43f},
			{"sp", -0.7f}
		};
		alignArrow("arrow_l", arrowLeftX[locale.CurrentLocale]);
		alignArrow("arrow_r", arrowRightX[locale.CurrentLocale]);
	}

	void alignArrow(string arrow, float x) {
		Vector3 position = transform.FindChild(arrow).position;
		position.x = x;
		transform.FindChild(arrow).position = position;
	}

	void Update() {
		if (Input.GetKeyDown(KeyCode.Escape)) {
			exit();
		}

		if (Input.GetMouseButtonDown(0)) {
			// Mouse y grows upward, so this rect is the top-left corner, 15% wide and 15% tall,
			// where the exit button sits.
			if ( !(new Rect(0,Screen.height * 0.85f,Screen.width * 0.15f, Screen.height* 0.15f)
			       .Contains(Input.mousePosition))) {
				GameModel.GetInstance().quest.init();
				GameModel.GetInstance().store.init();
				SoundManager.PlaySound(FindObjectOfType<CharselectAudio>().menuSelect);
				Game.level = Game.levelForRestart;
				// In boss rush each character starts with a fixed weapon index; otherwise every
				// character starts with 0.
				if (Game.isBossRush) {
					if (Game.player == "knight") {
						Game.customWeapon = 0;
					}
					if (Game.player == "wizard") {
						Game.customWeapon = 6;
					}
					if (Game.player == "knave") {
						Game.customWeapon = 0;
					}
					if (Game.player == "archer") {
						Game.customWeapon = 1;
					}
					if (Game.player == "tamer") {
						Game.customWeapon = 1;
					}
					if (Game.player == "ninja") {
						Game.customWeapon = 2;
					}
				} else {
					Game.customWeapon = 0;
				}

				ScreenManager.loadScene(ScreenManager.GAME);
			}
		}
	}

	void exit() {
		SoundManager.PlaySound(FindObjectOfType<CharselectAudio>().coinPickup);
		mainView.gameObject.SetActive(true);
		GameObject.Find("bar").renderer.enabled = true;
		gameObject.SetActive(false);
	}
}
