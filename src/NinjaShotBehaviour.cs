using UnityEngine;

// The ninja's thrown weapons (NinjaControl.doAttack adds one of the subclasses to an instantiated shot and sets
// direction): it flies, kills every enemy it meets, and lands on the ground (onGround) or dies at the screen edge.
// Named "ninjaspell…" (QuestManager reads it in defeatBy).
public class NinjaShotBehaviour : ShotBehaviour {

	public Item item;

	/// <summary>
	/// -1 means no limit: the post-decrement in onUpdate only reaches 0 after wrapping past
	/// int.MinValue. A value of 30 kills the shot on its 31st update.
	/// </summary>
	protected int lifespan = -1;

	public override void onStart() {
		base.onStart();
		speed = new Vector2(0.1f, 0.1f);
		bottom = 0.32f;
		name = "ninjaspell" + Game.nameCounter++;
		if (direction.x < 0)
			setScaleX(-1);
	}

	public override void onUpdate() {
		base.onUpdate();
		if (reachBottom())
			onGround();
		if (lifespan-- == 0)
			die(null, null);
	}

	protected virtual void onGround() {
		die(null, null);
	}

	protected override void onOtherCollision(Collider2D otherCollider) {
		EnemyBehaviour e = otherCollider.gameObject.GetComponent<EnemyBehaviour>();
		// The shot lives on after a hit, so one throw can hit several enemies.
		if (e != null && e.isAlive())
			hit(e);
	}

	protected virtual void hit(EnemyBehaviour e) {
		e.affectedSpell = item.id;
		e.getDamage(transform);
		SoundManager.PlaySound(SoundManager.GameAudio.shurikenHit);
	}

	protected void explode(float x) {
		Transform ex = Instantiate(EffectsContainer.Instance.explosion, new Vector3(x, transform.position.y, transform.position.z), Quaternion.identity) as Transform;
		ex.parent = transform.parent;
		// The explosion also carries the "ninjaspell" prefix, so a kill by it counts for the spell
		// in defeatBy.
		ex.name = "ninjaspell" + Game.nameCounter++;
	}

	protected override void onPlayerCollision(PlayerControl pc) {
		// the hero's own weapon
	}
}
