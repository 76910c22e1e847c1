/*
 * Places chests: placeRandom sets normal rewards and drops the chest from y 3 at a random x kept
 * 1.28 inside the edges; place sets boss rewards and drops it at center.
 */
using UnityEngine;

public class ChestSpawner : AbstractSpawner {
	
	private Transform enemy;
	public ChestSpawner(Transform _enemy) : base(_enemy)
	{}
	
	public override void tick()
	{}
	
	public override void initTimer()
	{}

	public void placeRandom(Transform transform) {
		ChestControl cc = transform.GetComponent<ChestControl>();
		cc.setValue();
		transform.position = new Vector3(Random.Range(Game.left+ 1.28f, Game.right - 1.28f), 3, 0);
	}

	public override void place(Transform transform) {
		base.place(transform);
		ChestControl cc = transform.GetComponent<ChestControl>();
		cc.setBossValue();
		transform.position = new Vector3(0, 3, 0);
	}
}
