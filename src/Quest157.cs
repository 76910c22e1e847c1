/*
 * Completes quest 157 on reaching the tier-count level, provided that every kill made while
 * mounted came from a slime.
 */
using UnityEngine;

public class Quest157 : AbstractQuest {
	string prevweapon;
	int count;
	bool slimeMount = true;
	
	public Quest157(int id) : base(id) {
	}
	
	public void handle(Transform enemy){
		EnemyBehaviour e = enemy.GetComponent<EnemyBehaviour>();
		// Once cleared, slimeMount never becomes true again.
		if(e && (Game.playerControl() as TamerControl).mounted && e.defeatBy.IndexOf("e_slime") == -1) {
			slimeMount = false;
		}
	}

	public void checkLevel(int level){
		// Equality is required, so passing a level beyond the tier count without first matching it
		// does not complete the quest.
		if(level == item().getTierCount() && slimeMount == true) {
			item().completeTier();
		}
	}
}
