using UnityEngine;

public class ContinuePopup : AbstractView {

	// offered by GUIManager.handleGameOver when the hero owns the dragon scale and has the orbs
	public void show() {
		Game.pause = true;	// GUIManager's continueGame and showGameOver both end it
		gameObject.SetActive(true);
		PlayerModel model = game.player;
		updateText("lblCost", model.orbForContinue + "");
		updateText("lblOrbs", model.getOrb() + "");
	}

	// btnYes: pay the orbs (PlayerModel.continueGame, called by GUIManager) and play on
	void onContinue() {
		SoundManager.PlaySound(SoundManager.GameAudio.menuSelect);
		EffectsContainer.Instance.ghost.gameObject.SetActive(false);
		FindObjectOfType<GUIManager>().SendMessage("continueGame");
	}

	// btnNo: the game over
	void onDecline() {
		SoundManager.PlaySound(SoundManager.GameAudio.menuSelect);
		FindObjectOfType<GUIManager>().SendMessage("showGameOver");
	}
}
