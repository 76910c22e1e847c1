using UnityEngine;

// Flame arrow (33): burns through one more enemy and leaves a trail of fire (EffectsContainer.fire_arrow).
public class FlameArrowBehaviour : ArrowShotBehaviour {

	private int trailTimer;

	public override void onStart() {
		base.onStart();
		piercing++;
	}

	public override void onUpdate() {
		base.onUpdate();
		if (trailTimer++ % 4 == 0) {
			Transform fire = Instantiate(EffectsContainer.Instance.fire_arrow, transform.position, Quaternion.identity) as Transform;
			fire.parent = transform.parent;
		}
	}
}
