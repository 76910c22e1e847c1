/*
 * Second-stage rating prompt that scales in after a 0.25 second delay and shows localized labels
 * for rate, later and cancel. Each choice sets Game.RateCounter, hides the popup and raises Close,
 * and pressing Escape counts as later.
 */
using UnityEngine;
using System;
public class RatePopupBehaviour : AbstractView {	

	public event Action Close;

	public override void onStart() {
		base.onStart();
		transform.localScale = new Vector3(0, 0, 0);
		LeanTween.scale(gameObject, new Vector3(1, 1, 1), 0.25f).setDelay(0.25f);
		updateTextForTransform(transform.FindChild("btnRate"), "label", locale.textByKey("yes_rate"));
		updateTextForTransform(transform.FindChild("btnLater"), "label", locale.textByKey("later_rate"));
		updateTextForTransform(transform.FindChild("btnCancel"), "label", locale.textByKey("no_rate"));	
		updateText("label", locale.textByKey("warning_rate"));	
	}
	
	public void Update() {
		if (Input.GetKeyDown(KeyCode.Escape)) {
			rateLater();
		}
	}

	private void rateGame() {
		Game.RateCounter = -1;
		Application.OpenURL ("market://details?id=om.TalbeVel.Slayin.gp");
		this.gameObject.SetActive(false);
		if(Close != null) Close();
	}

	private void rateLater() {
		// Later stores 3, while both rating and cancelling store -1.
		Game.RateCounter = 3;
		this.gameObject.SetActive(false);
		if(Close != null) Close();
	}

	private void rateCancel()
	{
		Game.RateCounter = -1;
		this.gameObject.SetActive(false);
		if(Close != null) Close();
	}
}
