using UnityEngine;

// a monster of the credits screen: flies across it with its idle animation and turns at the edges
public class EnemyCredits : AbstractMoveEntity {
	public override void onStart() {
		base.onStart();
		direction = new Vector2(transform.localScale.x > 0 ? -1 : 1, 0);
		anim.Play(idleAnim);
	}

	public override void onUpdate() {
		base.onUpdate();
		if (reachLeft() || reachRight()) {
			direction.x = -direction.x;
			setScaleX(-direction.x);
		}
	}
}
