/*
 * Base projectile that sets its horizontal bounds from the screen width, gives itself a unique
 * weapon name from a shared counter, and dies at the left, right or top edge. On trigger entry, a
 * PlayerControl found through Game.script() goes to onPlayerCollision, any other collider goes to
 * onOtherCollision, and an object named Background-grass also triggers onCollisionGrass.
 * Subclasses change behaviour by overriding these hooks and die.
 */
using UnityEngine;

public class ShotBehaviour : AbstractMoveEntity {
	
	public bool isPlayerShot = true;
	
	public bool destroyOnPlayer = true;
	
	public bool setName = true;
		
	public override void onStart() {
		base.onStart();
				
		// left sits one full width to the left of converted x 0, and right sits exactly at
		// converted x 480.
		left = convertX(0) - getHalfWidth() * 2;
		right = convertX(480) - getHalfWidth() * 0;			
		
		if (setName)
			name = "weapon" + Game.nameCounter++;
	}
	
	public override void onUpdate() {
		base.onUpdate();
		
		if (reachLeft() || reachRight() || reachTop()) {
			die(null, null);
		}		
	}
	
	public virtual void die(tk2dSpriteAnimator arg1, tk2dSpriteAnimationClip arg2) {
		Destroy(gameObject);
	}
	
	protected virtual void onPlayerCollision(PlayerControl pc) {		
		pc.getDamage(gameObject);
		if (destroyOnPlayer)
			Destroy(gameObject);			
	}
	
	/// <summary>
	/// Stay repeats only the player branch, so onPlayerCollision runs again on every stay callback
	/// while the shot overlaps the player.
	/// </summary>
	void OnTriggerStay2D(Collider2D otherCollider) {
		
		var pc = otherCollider.gameObject.GetComponent(Game.script()) as PlayerControl;
		if (pc != null) {
			onPlayerCollision(pc);
		}	
				
	}
	
	void OnTriggerEnter2D(Collider2D otherCollider) {
		
		var pc = otherCollider.gameObject.GetComponent(Game.script()) as PlayerControl;
		if (pc != null) {
			onPlayerCollision(pc);
		} else {
			onOtherCollision(otherCollider);
		}
		
		if (otherCollider.gameObject.name == "Background-grass")
			onCollisionGrass();
	}
	
	protected virtual void onOtherCollision(Collider2D otherCollider) {
		
	}
	
	protected virtual void onCollisionGrass() {
		
	}
}
