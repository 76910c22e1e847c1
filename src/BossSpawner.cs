/*
 * Spawner for bosses: tick and initTimer do nothing, so a boss appears only through spawnBoss.
 * place sets the entry position for each tenth level.
 */
using UnityEngine;

public class BossSpawner : AbstractSpawner
{	
	private Transform enemy;
	public Transform[] bosses;
	
	public BossSpawner(Transform _enemy): base(_enemy)
	{
	}
	
	/// <summary>
	/// Hands over the boss at index and clears the slot so it cannot be spawned twice.
	/// </summary>
	public void spawnBoss(int index)
	{
		spawnedEnemy = bosses[index];
		bosses[index] = null;
	}
	
	public override void tick ()
	{
	}
	
	public override void initTimer ()
	{
	}
	
	public override void place (Transform transform)
	{
		base.place (transform);
		// Clears the quest flag for taking damage in the boss fight.
		GameModel.GetInstance().questManager.damagedInBossAttack = false;
		switch(Game.level)
		{
			case 10: transform.position = new Vector3(Game.right, 3.2f); break;
			case 20: transform.position = new Vector3(0, 1.76f); break;
			// Level 30 also sets how many small units the third boss uses; levels not listed keep
			// their position.
			case 30: Boss3Behaviour.SMALL_COUNT = 6; transform.position = new Vector3(0, -2, 0); break;
			case 40: transform.position = new Vector3(0, -0.7f, 10.4f); break;
			case 50: transform.position = new Vector3(0, -1, 10.4f); break;
			case 60: transform.position = new Vector3(0, 3); break;
			case 70: transform.position = new Vector3(0, 0.6f); break;
			case 80: transform.position = new Vector3(3.96f, 4.48f); break;
		}
	}	
}
