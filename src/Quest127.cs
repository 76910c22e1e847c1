/*
 * Counts golden arrows in a row for quest 127. Any arrow that is not golden sets the count back to
 * zero.
 */
using UnityEngine;

public class Quest127 : AbstractQuest {
	private int count = 0;

	public Quest127(int id) : base(id) {
	}
	
	/// <summary>
	/// Call once per shot arrow; a cluster volley therefore counts three times.
	/// </summary>
	public void handle(bool isGolden){
		if(isGolden){
			count++;
			if(count>=item().getTierCount()){
				item().completeTier();
			}
		}else{
			count = 0;
		}
	}
}
