// Shuriken (default weapon and 52): spins straight along its direction; on the ground it rolls on to the screen edge.
public class ShuricenShotBehaviour : NinjaShotBehaviour {

	public override void onStart() {
		base.onStart();
		anim.Play("shuriken");
	}

	protected override void onGround() {
		direction.y = 0;
	}
}
