/*
 * Falling fire drop that starts at a converted screen height. On reaching 0.64 it stops, plays a
 * sound and its explosion animation, and disables its collider. It destroys itself when the
 * explosion animation completes.
 */
using UnityEngine;

public class DragonFirerainBehaviour : ShotBehaviour {

	private int lifespan;	
	
	public override void onStart() {
		base.onStart();
		
		anim.Play("boss8_firerain_idle");
		bottom = 0.64f;				
		atkPower = 6;
		isPlayerShot = false;
		setY(convertY(-191f));		
		destroyOnPlayer = false;
	}
	
	public override void die(tk2dSpriteAnimator arg1, tk2dSpriteAnimationClip arg2) {
		Destroy(gameObject);						
	}		
	
	public override void onUpdate() {
		base.onUpdate();
		
		if ((transform.position.y <= bottom) && (direction.y < 0)) {
			SoundManager.PlaySound(SoundManager.GameAudio.flameExplode);
			anim.Play("boss8_firerain_explode");			
			anim.AnimationCompleted = die;
			direction.y = 0;
			collider2D.enabled = false;
		}
	}
}
