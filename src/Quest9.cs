/*
 * Completes quest 9 when getTierCount() slime kills happen with gaps under 1 second between them.
 */
using UnityEngine;

public class Quest9 : AbstractQuest {
	int count = 0;
	float prevtime = -1;

	public Quest9(int id) : base(id) {
	}

	public void handle(Transform enemy){
		if(enemy.tag == EnemyStatic.SLIME){
			float time = Time.time;
			// The count == 0 test lets the very first slime kill count regardless of prevtime.
			if(time-prevtime < 1 || count == 0){
				count++;
				prevtime = time;
				
				// Equality is used, so kills past the tier count in the same chain do not complete
				// the tier again.
				if(count == item().getTierCount()){
					item().completeTier();
				}
			}else{
				// A gap of 1 second or more restarts the chain with this kill as its first.
				count = 1;
				prevtime = time;
			}
		}
	}
}
