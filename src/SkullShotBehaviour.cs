/*
 * Skull projectile whose speed depends on level: 0.04 up to level 40, 0.05 from 41 to 79, and 0.06
 * from 80. It damages the player without destroying itself. getDamage plays the death animation
 * once, and dying without having hit the player reports a dodge.
 */
using UnityEngine;

public class SkullShotBehaviour : ShotBehaviour {
	
	public bool isHitPlayer;
	
	public override void onStart() {
		base.onStart();
		anim.Play("skull");
		
		speed.x = 0.04f;
		if ((Game.level > 40) && (Game.level < 80))
			speed.x = 0.05f;
		
		if (Game.level >= 80)
			speed.x = 0.06f;
		
		name = EnemyStatic.SKULL_SHOT;
		atkPower = 5;
		
		isPlayerShot = false;
	}
	
	protected override void onPlayerCollision(PlayerControl pc) {
		isHitPlayer = true;
		pc.getDamage(gameObject);
	}
	
	public void getDamage() {		
		if (alive && anim) {
	    	anim.Play("skull_die");
	    	anim.AnimationCompleted = die;
		}		
		alive = false;
	}
	
	public override void die(tk2dSpriteAnimator arg1, tk2dSpriteAnimationClip arg2) {
		
		if (!isHitPlayer)
			GameModel.GetInstance().questManager.handleDodgeQuest(this);
		
		base.die(arg1, arg2);
	}
}
