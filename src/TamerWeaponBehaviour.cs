using UnityEngine;

// The tamer's dart, on the shot prefab (TamerControl.doShot sets speed and direction): it flies straight and stuns
// the first enemy it meets, ready to be mounted (a "nimb" of stars on it, the jump arrow over a tamable one);
// what cannot be stunned (bosses) takes a hit instead.
public class TamerWeaponBehaviour : ShotBehaviour {

	public override void onStart() {
		base.onStart();
		setScaleX(direction.x);
	}

	protected override void onOtherCollision(Collider2D otherCollider) {
		EnemyBehaviour e = otherCollider.gameObject.GetComponent<EnemyBehaviour>();
		if (e == null || !e.isAlive() || !alive)
			return;
		// Cleared before anything else, so a second overlap before die() takes effect does
		// nothing.
		alive = false;
		if (e.canStuned) {
			e.readyForMount();
			Vector3 pos = e.transform.position;
			pos.y += 0.4f;
			Transform nimb = Instantiate(EffectsContainer.Instance.tamer_stun, pos, Quaternion.identity) as Transform;
			nimb.name = "nimb";
			nimb.parent = e.transform;
			// There is one shared jump arrow. It moves to the latest stunned enemy and shows only
			// if that enemy is tamable. It sits 0.8 above the enemy, and the stars sit 0.4 above
			// it.
			Transform arrow = EffectsContainer.Instance.jump_arrow;
			arrow.gameObject.SetActive(EnemyStatic.isTamable(e.tag));
			pos.y += 0.4f;
			arrow.position = pos;
		} else {
			e.getDamage(transform);
		}
		die(null, null);
	}

	protected override void onPlayerCollision(PlayerControl pc) {
		// the hero's own dart
	}
}
