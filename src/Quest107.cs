/*
 * Completes a tier when a flying enemy defeated with defeatBy "front" and another defeated with
 * "rear" are reported within 0.01 s of each other. Each report overwrites the flag and time for
 * its own side only.
 */
using System;
using UnityEngine;

public class Quest107 : AbstractQuest
{
	#region Fields

	int count = 0;
	bool hitByFront = false;
	bool hitByRear = false;
	float frontHitTime;
	float rearHitTime;

	#endregion

	public Quest107 (Int32 id) : base(id)
	{

	}

	public void handle (Transform enemy)
	{
		
		var enemyBehaviour = enemy.GetComponent<EnemyBehaviour> ();
		if (enemyBehaviour) {
			var defeatBy = enemyBehaviour.defeatBy;
			if (defeatBy == "front") {
				hitByFront = EnemyStatic.isFly (enemy.tag);
				frontHitTime = Time.time;
			}
			if (defeatBy == "rear") {
				hitByRear = EnemyStatic.isFly (enemy.tag);
				rearHitTime = Time.time;
			}

			/// check for quest response
			if (Mathf.Abs (rearHitTime - frontHitTime) < 0.01f) {	
				if (hitByRear && hitByFront) {
					item ().completeTier ();
				}
			}
		}
	}
}
