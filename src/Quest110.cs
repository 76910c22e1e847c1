/*
 * After life has been seen below 50, any later call with life at 100 or more completes the tier.
 */
using System;
using UnityEngine;

public class Quest110 : AbstractQuest
{
	#region Fields
	bool available = false;
	#endregion

	public Quest110 (Int32 id) : base(id)
	{
		
	}

	public void handle ()
	{
		
		if (Game.playerControl ().life < 50 && !available) {
			available = true;
		}
		if (available && Game.playerControl ().life >= 100) {
			item ().completeTier ();
		}
	}
}
