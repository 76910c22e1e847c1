// Cluster arrow (39): ArcherControl shoots three at once (order 0, 1, 2); they fan out, low, middle and steep.
public class ClusterArrowBehaviour : ArrowShotBehaviour {

	public int order;

	public override void onStart() {
		base.onStart();
		direction.y = 0.6f + order * 0.4f;
	}
}
