// Sturdy arrow (32): a heavy arrow that pierces two more enemies.
public class SturdyArrowBehaviour : ArrowShotBehaviour {

	public override void onStart() {
		base.onStart();
		piercing += 2;
	}
}
