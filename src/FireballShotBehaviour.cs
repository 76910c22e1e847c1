/*
 * Fireball that travels straight, or in a sine wave when given a vertical direction. On reaching a
 * side edge it dies, and it reports a dodge to the quest manager unless it hit the player.
 */
using UnityEngine;

public class FireballShotBehaviour : ShotBehaviour {
	
	private float startY;
	private float angle;
	
	public bool isHitPlayer;

	public override void onStart() {
		
		if (direction.y != 0)
			speed = new Vector2(3f, 2f);
		else 
			speed = new Vector2(5f, 0f);		
		
		base.onStart();
				
		anim.Play("boss2");
		atkPower = 8;
		destroyOnPlayer = false;
		isPlayerShot = false;
		
		startY = transform.position.y;
		angle = 0;		
	}
	
	public override void onUpdate() {
		move();
	
		if (direction.y != 0) {			
			// Offset is sin(angle) with an amplitude of 1 unit, since the *50 and /50 cancel. The
			// angle drops 7.5 degrees per frame, so one full wave takes 48 frames.
			setY((Mathf.Sin(angle * Mathf.Deg2Rad) * 50f) / 50f + startY);
			angle -= 7.5f;
		}
		
		if (reachLeft() || reachRight()) {
			die(null, null);
		}			
	}
	
	protected override void onPlayerCollision(PlayerControl pc) {								
		isHitPlayer = true;
		base.onPlayerCollision(pc);
	}
	
	public override void die (tk2dSpriteAnimator arg1, tk2dSpriteAnimationClip arg2)
	{
		if (!isHitPlayer)
			GameModel.GetInstance().questManager.handleDodgeQuest(this);
		
		base.die (arg1, arg2);
	}
}
