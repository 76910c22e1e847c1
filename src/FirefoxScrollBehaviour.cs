// Firefox scroll (55): dropped straight down; on the ground a fire fox leaps out and runs the way the ninja faces.
public class FirefoxScrollBehaviour : NinjaShotBehaviour {

	public override void onStart() {
		base.onStart();
		anim.Play("firefox_scroll");
	}

	protected override void onGround() {
		direction.x = Game.playerControl().transform.localScale.x;
		direction.y = 0;
		setScaleX(direction.x);
		anim.Play("firefox");
	}
}
