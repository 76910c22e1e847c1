using UnityEngine;

// Feather arrow (35): light as a feather, it rises less, then glides slowly down to the ground.
public class FeatherArrowBehaviour : ArrowShotBehaviour {

	public override void onStart() {
		base.onStart();
		bottom = 0.32f;
	}

	public override void onUpdate() {
		direction.y = Mathf.Clamp(direction.y - 0.04f, -0.3f, 1f);
		base.onUpdate();
		if (reachBottom())
			die(null, null);
	}
}
