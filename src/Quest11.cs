/*
 * Counts flying-enemy defeats, each under 1 s after the previous one, and a longer gap restarts
 * the count at 1. Example: with a goal of 3, defeats at 0, 0.5 and 1.2 s complete the tier.
 */
using System;
using UnityEngine;

public class Quest11 : AbstractQuest
{
	#region Fields
	int count = 0;
	float prevtime = -1;
	#endregion

	public Quest11 (Int32 id) : base(id)
	{
		
	}

	public void handle (Transform enemy)
	{
		
		if (EnemyStatic.isFly (enemy.tag)) {
			var time = Time.time;
			if (time - prevtime < 1.0f || count == 0) {
				count++;
				prevtime = time;
				if (count == item ().getTierCount ())
					item ().completeTier ();
			} else {
				count = 1;
				prevtime = time;
			}
		}
	}
}
