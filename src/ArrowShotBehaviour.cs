using UnityEngine;

// The archer's arrow (item 31 and the default bow): shot from the slide, it flies up at an angle in the hero's facing
// direction, kills the enemies it meets until its piercing is spent (a golden arrow pierces all) and dies at the edges.
public class ArrowShotBehaviour : ShotBehaviour {

	public Item item;
	public bool isGolden;
	public int piercing;

	private static string[] clips = {"arrow", "sturdy_arrow", "flame_arrow", "bounce_arrow", "feather_arrow", "light_arrow", "trap_arrow", "wave_arrow", "cluster_arrow"};

	public override void onStart() {
		base.onStart();
		float facing = Game.playerControl().transform.localScale.x;
		// The arrow moves one part across for one part up, on the hero's side. Facing is the
		// hero's x scale, used for both the flight and the flip.
		direction = new Vector2(facing, 1);
		setScaleX(facing);
		speed = new Vector2(0.1f, 0.1f);
		// 3.2 is the top edge of the 6.4-tall screen.
		top = 3.2f;
		// Each arrow's name takes a fresh number from the shared counter.
		name = "arrow" + Game.nameCounter++;
		// Ids below ArcherControl.ARROW play "arrow". From ARROW on, the offset picks the clip:
		// ARROW + 2 plays "flame_arrow", and anything past ARROW + 8 is out of range.
		anim.Play(clips[item.id < ArcherControl.ARROW ? 0 : item.id - ArcherControl.ARROW]);
		if (isGolden)
			anim.Sprite.color = new Color(1f, 0.85f, 0.2f, 1f);
	}

	protected override void onOtherCollision(Collider2D otherCollider) {
		EnemyBehaviour e = otherCollider.gameObject.GetComponent<EnemyBehaviour>();
		// Nothing is hit once piercing is 0. A golden arrow still needs piercing above 0, since
		// its count is never lowered.
		if (e != null && e.isAlive() && piercing > 0)
			hit(e);
	}

	protected virtual void hit(EnemyBehaviour e) {
		e.affectedSpell = item.id;
		e.getDamage(transform);
		GameModel.GetInstance().questManager.handleArrow();
		// Piercing counts the kills left: an arrow with 2 dies on its second kill. Golden arrows
		// never count down.
		if (!isGolden && --piercing == 0)
			die(null, null);
	}

	protected override void onPlayerCollision(PlayerControl pc) {
		// the hero's own arrow
	}
}
