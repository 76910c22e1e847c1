/*
 * Counts "super_rising_attack" hits in a row for quest 170; any other attack name sets the count
 * back to zero.
 */
using UnityEngine;

public class Quest170 : AbstractQuest {
	int count;

	public Quest170(int id) : base(id) {
	}
	
	public void handle(string attack){
		if(attack == "super_rising_attack"){
			count++;
			
			if(count>=item().getTierCount()){
				item().completeTier();
			}
		}else{
			count = 0;
		}
	}
}
