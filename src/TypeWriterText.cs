using UnityEngine;

public class TypeWriterText : MonoBehaviour {
	private const int SLOW = 4;	// frames a letter
	private const int HOLD = 180;	// frames the whole text stays once typed
	public bool startShowing;
	private tk2dTextMesh label;
	private string full = "";
	private int shown;
	private int step = SLOW;
	private int timer;

	// types the localized lines one under the other (GUIManager, after the final fame point)
	public void show(string[] textKeys) {
		label = GetComponent<tk2dTextMesh>();
		string[] lines = new string[textKeys.Length];
		for (int i = 0; i < lines.Length; i++) {
			lines[i] = GameModel.GetInstance().locale.textByKey(textKeys[i]);
		}
		full = string.Join("\n", lines);
		shown = 0;
		timer = 0;
		step = SLOW;
		label.text = "";
		startShowing = true;
	}

	// jump held
	public void fast() {
		step = 1;
	}

	public void slow() {
		step = SLOW;
	}

	void Update() {
		if (startShowing) {
			if (++timer >= step) {
				timer = 0;
				label.text = full.Substring(0, ++shown);
				if (shown == full.Length) {
					startShowing = false;
				}
			}
		} else if (full.Length > 0 && ++timer == HOLD) {
			finish();
		}
	}

	// normal mode plays on past the dragon (the spawns EnemyManager held for it start again); boss rush ends in the game over
	private void finish() {
		full = "";
		label.text = "";
		renderer.enabled = false;
		Game.showFinalText = false;
		if (Game.isBossRush) {
			FindObjectOfType<GUIManager>().SendMessage("showGameOver");
		} else {
			EnemyManager.Instance.resetSpawn();
			EnemyManager.Instance.pauseSpawn = false;
			Game.pause = false;
			SpriteUtil.enableUI(true);
		}
	}
}
