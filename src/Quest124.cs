/*
 * Advances quest 124 when a run of ground enemies is killed by the same "weapon" object. A kill by
 * a different one starts a new run of 1.
 */
using UnityEngine;

public class Quest124 : AbstractQuest {
	private string prevweapon = "spell0";
	private int count = 1;

	public Quest124(int id) : base(id) {
	}
	
	public void handle(Transform enemy){
		EnemyBehaviour e = enemy.GetComponent<EnemyBehaviour>();
		if(e && !EnemyStatic.isFly(enemy.tag) && e.defeatBy.IndexOf("weapon")>-1){
			string defeatBy = e.defeatBy;
			if(defeatBy == prevweapon){
				count++;
				// For example, with a tier count of 3, three kills by the same weapon in a row
				// complete the tier.
				if(count>=item().getTierCount()){
					item().completeTier();
				}
			}else{
				prevweapon = defeatBy;
				count = 1;
			}
		}
	}
}
