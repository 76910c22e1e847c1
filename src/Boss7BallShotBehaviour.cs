/*
 * Ball shot that flies for up to 600 frames, turning 90 degrees every fourth frame, and is removed
 * outside its vertical band or at a side edge.
 */
using UnityEngine;

public class Boss7BallShotBehaviour : ShotBehaviour {
	
	private int lifeTimer;
	
	public override void onStart() {
		base.onStart();
		
		anim.Play("boss7_ball");
		isPlayerShot = false;
		
		bottom = -3f;
		top = 4f;
		atkPower = 6;
		lifeTimer = 600;
		destroyOnPlayer = false;
	}
	
	public override void onUpdate() {
		
		base.onUpdate();
		
		if ((transform.position.y <= bottom) || (transform.position.y >= top)) {
			Destroy(gameObject);			
		}
		
		lifeTimer--;
		
		if (reachLeft() || reachRight() || lifeTimer == 0) {
			Destroy(gameObject);			
		}
		
		// Turns by -90 degrees of z when moving right and by +90 when moving left.
		if (lifeTimer % 4 == 0)
			transform.Rotate(0, 0, direction.x > 0 ? -90 : 90);
	}
}
