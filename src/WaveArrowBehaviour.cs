using UnityEngine;

// Wave arrow (38): weaves in a sine across its flight line.
public class WaveArrowBehaviour : ArrowShotBehaviour {

	private int t;

	public override void onUpdate() {
		base.onUpdate();
		t++;
		float d = 0.3f * (Mathf.Sin(t * 0.25f) - Mathf.Sin((t - 1) * 0.25f));
		setXY(transform.position.x - d, transform.position.y + d * direction.x);
	}
}
