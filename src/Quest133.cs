/*
 * Counts arrow kills in a row for quest 133. Any kill by something whose defeatBy does not contain
 * "arrow" sets the count back to zero.
 */
using UnityEngine;

public class Quest133 : AbstractQuest {
	private int count = 0;
	
	public Quest133(int id) : base(id) {
	}
	
	public void handle(Transform enemy){
		EnemyBehaviour e = enemy.GetComponent<EnemyBehaviour>();

		if(e){
			string defeatBy = e.defeatBy;
			if(defeatBy.IndexOf("arrow") > -1){
				count++;
				if(count>=item().getTierCount()){
					item().completeTier();
				}
			}else{
				count = 0;
			}
		}
	}
}
