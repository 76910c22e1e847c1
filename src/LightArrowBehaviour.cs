// Light arrow (36): twice as fast, and it pierces every enemy in its way.
public class LightArrowBehaviour : ArrowShotBehaviour {

	public override void onStart() {
		base.onStart();
		speed *= 2;
		piercing = 99;
	}
}
