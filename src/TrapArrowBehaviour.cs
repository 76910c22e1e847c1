using UnityEngine;

// Trap arrow (37): a heavy arrow that arcs down and sticks in the ground; the hero's next jump press (ArcherControl)
// sets it off: explode() leaves an explosion (EffectsContainer.explosion, named "explosion…") that kills around it.
public class TrapArrowBehaviour : ArrowShotBehaviour {

	private bool stuck;

	public override void onStart() {
		base.onStart();
		bottom = 0.32f;
	}

	public override void onUpdate() {
		// Once stuck, it stays put until explode().
		if (stuck)
			return;
		// Gravity takes 0.05 off the y direction each frame, before the base moves the arrow.
		direction.y -= 0.05f;
		base.onUpdate();
		stuck = reachBottom();
	}

	protected override void onOtherCollision(Collider2D otherCollider) {
		// A stuck arrow no longer hits by contact.
		if (!stuck)
			base.onOtherCollision(otherCollider);
	}

	public void explode() {
		Transform ex = Instantiate(EffectsContainer.Instance.explosion, transform.position, Quaternion.identity) as Transform;
		ex.parent = transform.parent;
		ex.name = "explosion" + Game.nameCounter++;
		SoundManager.PlaySound(SoundManager.GameAudio.flameExplode);
		die(null, null);
	}
}
