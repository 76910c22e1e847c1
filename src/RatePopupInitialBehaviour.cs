/*
 * First-stage rating popup that scales in and shows a localized message. On OK or Escape it calls
 * debitFM(500) on the player, hides itself and raises Close.
 */
using UnityEngine;
using System;
public class RatePopupInitialBehaviour : AbstractView {	

	public event Action Close;

	public override void onStart() {
		base.onStart();
		transform.localScale = new Vector3(0, 0, 0);
		LeanTween.scale(gameObject, new Vector3(1, 1, 1), 0.25f).setDelay(0.25f);
		updateTextForTransform(transform.FindChild("btnOk"), "label", locale.textByKey("rate_me_1_button"));	
		updateText("label", locale.textByKey("rate_me_1_message"));	
	}
	
	public void Update() {
		if (Input.GetKeyDown(KeyCode.Escape)) {
			pressOK();
		}
	}

	private void pressOK() {
		game.player.debitFM(500);
		this.gameObject.SetActive(false);
		if(Close != null) Close();
	}
}
