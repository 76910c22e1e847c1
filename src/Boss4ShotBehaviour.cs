/*
 * Spore projectile played with the boss4 animations. It is either fired upward by the boss, or
 * dropped with a downward speed that decays each frame, and it is removed once it passes top. On
 * landing it stops, idles for 100 frames, then plays its death animation and destroys itself when
 * that animation completes. A player hitbox or a player shot kills it early and reports the kill
 * to the quest manager.
 */
using UnityEngine;

public class Boss4ShotBehaviour : ShotBehaviour {
	
	private int lifeTimer;
	
	public bool bossFire = true;
	private float dltSpeed = 0.002f;
	
	public override void onStart() {
		base.onStart();
		anim.Play("boss4");
		
		
		if (bossFire)
			top = 10f;
		else {
			top = 10f;			
			direction.y = -1f;	
			speed.y = -0.06f;					
		}
		
		bottom = 0.32f;
		name = EnemyStatic.PELORIA_SPORES;
		atkPower = 5;
		isPlayerShot = false;
		gameObject.layer = 8;
	}
	
	public override void onUpdate() {
		base.onUpdate();
		
		if (transform.position.y >= top) {
			Destroy(gameObject);
		}				
		
		// speed.y starts at -0.06 and rises by 0.002 each frame, so it reaches 0 after 30 frames.
		if (!bossFire)
			speed.y += dltSpeed;
		
		if ((transform.position.y <= bottom) && (direction.y < 0)) {
			anim.Play("boss4_idle");
			lifeTimer = 100;
			direction.y = 0;
			direction.x = 0;
		}
		
		// lifeTimer only counts down while grounded, and the == 0 test matches a single time, so
		// the death animation is started only once.
		if (direction.y == 0)
			if (--lifeTimer == 0) {
				anim.Play("boss4_die");
		    	anim.AnimationCompleted = onComplete;
			}
	}
	
	private void onComplete(tk2dSpriteAnimator arg1, tk2dSpriteAnimationClip arg2) {
    	Destroy(gameObject);
	}
	
	public void getDamage() {
		if (alive) {
	    	anim.Play("boss4_die");
	    	anim.AnimationCompleted = onComplete;
		}			
		alive = false;
		GameModel.GetInstance().questManager.handleKillEnemy(transform);
		SoundManager.PlaySound(SoundManager.GameAudio.enemyHurt);
		collider2D.enabled = false;		
	}
	
	protected override void onOtherCollision(Collider2D otherCollider) {
		base.onOtherCollision(otherCollider);
		
		var shot = otherCollider.gameObject.GetComponent<ShotBehaviour>();
		if ((otherCollider.name == "hitbox") || ((shot != null) && shot.isPlayerShot))
			getDamage();
	}
}
