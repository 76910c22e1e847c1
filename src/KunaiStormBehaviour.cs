using UnityEngine;

// Kunai (57, and the protection scroll 59): fast; it sticks in the ground for half a second, still sharp, then goes.
public class KunaiStormBehaviour : NinjaShotBehaviour {

	public override void onStart() {
		base.onStart();
		speed *= 1.5f;
		anim.Play("kunai");
	}

	protected override void onGround() {
		direction = Vector2.zero;
		lifespan = 30;
	}
}
