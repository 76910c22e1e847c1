/*
 * Spawns the merchant opposite the player: a player at negative x gets it at Game.right facing 1,
 * otherwise at -Game.right facing -1.
 */
using UnityEngine;

public class MerchantSpawner : AbstractSpawner {
	private Transform enemy;

	public MerchantSpawner(Transform _enemy) : base(_enemy)
	{}

	public override void tick()
	{}
	
	public override void initTimer()
	{}

	public override void place(Transform transform) {
		base.place(transform);
		float x = Game.getPlayerPos().x;
		int direction = x < 0 ? 1 : -1;
		transform.GetComponent<MerchantControl>().setScale(direction);
		transform.position = new Vector3(Game.right * direction, 3, 0);
	}
}
