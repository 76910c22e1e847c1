/*
 * Dragon fireball that plays its idle animation, deals 6 damage and is not destroyed when it hits
 * the player.
 */
using UnityEngine;

public class DragonFireballBehaviour : ShotBehaviour {
	
	public override void onStart() {
		base.onStart();
		anim.Play("boss8_fireball_idle");
		atkPower = 6;
		isPlayerShot = false;
		destroyOnPlayer = false;
	}		
}
