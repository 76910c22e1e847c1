/*
 * Falling shot that stops where it meets a floor height and is destroyed 80 frames after it
 * starts.
 */
using UnityEngine;

public class Boss6ShotBehaviour : ShotBehaviour {
	
	public bool saveangle;
	
	private int lifeTimer;
	
	public override void onStart() {
		
		base.onStart();
		
		anim.Play("boss6");
		atkPower = 6;			
		
		// With saveangle set, the floor is lowered by 0.16*(1+sin z). A z rotation of 270 degrees
		// lowers it by 0 and 90 degrees by 0.32, so bottom ranges from 0.29 down to -0.03.
		float saveanglebottom = 0.16f * (1 + Mathf.Sin(transform.eulerAngles.z * Mathf.Deg2Rad));				
		if (!saveangle)
			saveanglebottom = 0f;
		
		bottom = 0.29f - saveanglebottom;
		isPlayerShot = false;
		destroyOnPlayer = false;
		lifeTimer = 80;
		
	}
	
	public override void onUpdate() {			
		
		base.onUpdate();
		
		if ((transform.position.y <= bottom) && (direction.y < 0)) {
			
			if (!saveangle) {
				if (direction.x > 0)					
					transform.rotation = Quaternion.Euler(new Vector3(0, 0, 280));
				else
					transform.rotation = Quaternion.Euler(new Vector3(0, 0, 260));
			}
				
			direction.y = 0;
			direction.x = 0;
		}
		
		if (--lifeTimer == 0)
			Destroy(gameObject);
	}	
}
