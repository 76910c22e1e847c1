using UnityEngine;

// What the mounted tamer shoots (TamerControl.doMountShot): type is the mount's shot, e.g. "shot_e_zombie",
// "shot_e_couatl2", played as the clip; it flies straight ahead and kills the first enemy it meets.
// Named after the type ("shot_e_ghost_12") so that quests see the mount in defeatBy.
public class TamerProjectileBehaviour : ShotBehaviour {

	public string type;

	public override void onStart() {
		base.onStart();
		// Zero y speed and zero y direction keep the shot level.
		speed = new Vector2(0.08f, 0);
		direction.y = 0;
		setScaleX(direction.x);
		name = type + "_" + Game.nameCounter++;
		anim.Play(type);
	}

	protected override void onOtherCollision(Collider2D otherCollider) {
		EnemyBehaviour e = otherCollider.gameObject.GetComponent<EnemyBehaviour>();
		// The first hit clears alive. A second enemy touched before the shot is gone is then
		// ignored, so one shot kills at most one enemy.
		if (e != null && e.isAlive() && alive) {
			alive = false;
			e.getDamage(transform);
			die(null, null);
		}
	}

	protected override void onPlayerCollision(PlayerControl pc) {
		// the hero's own shot
	}
}
