// Bounce arrow (34): bounces off the walls, the top of the screen and the ground three times before it goes.
public class BounceArrowBehaviour : ArrowShotBehaviour {

	private int bounces = 3;

	public override void onStart() {
		base.onStart();
		bottom = 0.32f;
	}

	public override void onUpdate() {
		base.onUpdate();
		if (reachBottom())
			die(null, null);
	}

	public override void die(tk2dSpriteAnimator arg1, tk2dSpriteAnimationClip arg2) {
		if (piercing == 0 || bounces-- == 0) {
			base.die(arg1, arg2);
			return;
		}
		if (reachLeft() || reachRight()) {
			direction.x = -direction.x;
			setScaleX(direction.x);
		}
		if (reachTop() || reachBottom())
			direction.y = -direction.y;
	}
}
