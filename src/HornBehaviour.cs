/*
 * Weapon object named horn that hide() deactivates on the next update, by arming a one-frame
 * timer; from its start value of -1 the timer never reaches 0 by itself.
 */
using UnityEngine;

public class HornBehaviour : ShotBehaviour {
	
	private int hidetimer = -1;
	
	public override void onStart() {
		base.onStart();		
		
		name = "horn";		
	}
	
	public override void onUpdate () {
		
		base.onUpdate();
		
		if (--hidetimer == 0)
			gameObject.SetActive(false);
	}
	
	public void hide() {
		hidetimer = 1;
	}
}
