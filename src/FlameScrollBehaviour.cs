// Flame scroll (51): dropped straight down; on the ground it becomes a pillar of fire that burns for a second.
public class FlameScrollBehaviour : NinjaShotBehaviour {

	public override void onStart() {
		base.onStart();
		anim.Play("flame_scroll");
	}

	protected override void onGround() {
		direction.y = 0;
		lifespan = 60;
		anim.Play("flame_pillar");
	}
}
