/*
 * Stalk segment that forwards each hit from a tamer weapon to the scene's Boss4Behaviour, passing
 * the weapon's transform.
 */
using UnityEngine;

public class Boss4StalkBehaviour : ShotBehaviour {
	
	protected override void onOtherCollision(Collider2D otherCollider) {
		base.onOtherCollision(otherCollider);		
		if (otherCollider.gameObject.GetComponent<TamerWeaponBehaviour>() != null)
			GameObject.FindObjectOfType<Boss4Behaviour>().getDamage(otherCollider.gameObject.transform);
	}		
}
