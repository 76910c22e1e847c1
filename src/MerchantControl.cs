/*
 * A merchant that drops in, waits, then vanishes in smoke and destroys itself when the smoke
 * animation completes. If the player touches it while life is positive, it opens the store through
 * SendMessageUpwards and hides its signal.
 */
using UnityEngine;

public class MerchantControl : AbstractMoveEntity {
	private Transform smoke;
	public int life = 1550;

	// Use this for initialization
	public override void onStart () {
		base.onStart();
		idleAnim = "walk";
		bottom = 0.33f;
		smoke = transform.FindChild("smoke");
		smoke.renderer.enabled = false;
	}
	
	// Update is called once per frame
	public override void onUpdate () {
		base.onUpdate();

		if (reachBottom()) {
			direction.y = 0;
			life = 550;
		}

		// Post-decrement tests the old value; at or below zero the sprite and signal hide and the
		// smoke plays.
		if ((life -- <= 0)) {
			transform.FindChild("signal").renderer.enabled = false;
			transform.renderer.enabled = false;
			smoke.renderer.enabled = true;
			smoke.GetComponent<tk2dSpriteAnimator>().Play();
			smoke.GetComponent<tk2dSpriteAnimator>().AnimationCompleted = onComplete;
		}
	}

	void onComplete(tk2dSpriteAnimator arg1, tk2dSpriteAnimationClip arg2) {
		Destroy (gameObject);
	}

	void OnTriggerEnter2D(Collider2D otherCollider) {
		//collect store
		PlayerControl pc = otherCollider.gameObject.GetComponent(Game.script()) as PlayerControl;
		if(pc != null && life > 0) {
			// Stops the scheduled background music call before the store opens.
			SoundManager.GameAudio.CancelInvoke("playBG");
			SendMessageUpwards("openStore");
			transform.FindChild("signal").renderer.enabled = false;
		}
	}

	public void setScale(int direction) {
		Vector3 scale = transform.localScale;
		scale.x = scale.x*direction;
		transform.localScale = scale;
		// The signal child gets the same flipped scale.
		transform.FindChild("signal").localScale = scale;
	}
}
