/*
 * A falling acid drop that moves down, switches to a puddle animation on landing, can play a
 * splash sound, then destroys itself after a countdown.
 */
using UnityEngine;

public class AcidShotCredits : AbstractMoveEntity {

	private int dieCounter = -1;
	public bool playSound;
	// Use this for initialization
	public override void onStart () {
		speed.y = 2;
		base.onStart();
		bottom = 0.57f;
		direction.y = -1;
		anim.Play("acid_drop");
	}
	
	// Update is called once per frame
	public override void onUpdate () {
		base.onUpdate();
		if (reachBottom()) {
			direction.y = 0;
			anim.Play("acid_puddle");
			dieCounter = 60;
			if (playSound) {
				SoundManager.PlaySound(FindObjectOfType<CreditsAudio>().puddleSplash);
			}
		}

		// Post-decrement compares the old value, so starting from -1 this never hits zero until a
		// landing sets 60.
		if ((dieCounter --) == 0) {
			Destroy(gameObject);
		}
	}
}
