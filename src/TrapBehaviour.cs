using UnityEngine;

// The knave's thunder trap (thunder dagger, item 29), on the trap prefab, laid on the ground by KnaveControl.doJump
// (one at a time): the first enemy to step on it springs it; thunder strikes every enemy in it until the clip ends.
public class TrapBehaviour : ShotBehaviour {

	private bool sprung;

	protected override void onOtherCollision(Collider2D otherCollider) {
		EnemyBehaviour e = otherCollider.gameObject.GetComponent<EnemyBehaviour>();
		if (e == null || !e.isAlive())
			return;
		e.getDamage(transform);
		if (!sprung) {
			sprung = true;
			anim.Play("thunder");
			anim.AnimationCompleted = die;
		}
	}

	protected override void onPlayerCollision(PlayerControl pc) {
		// the knave walks over his own trap
	}
}
