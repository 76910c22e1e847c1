/*
 * Steps quest 178 for each flying enemy killed by something whose defeatBy contains "shadow".
 * Other kills are ignored and do not reset it.
 */
using UnityEngine;

public class Quest178 : AbstractQuest {
	int count;

	public Quest178(int id) : base(id) {
	}
	
	public void handle(Transform enemy){
		EnemyBehaviour e = enemy.GetComponent<EnemyBehaviour>();
		
		if(e && EnemyStatic.isFly(enemy.tag)){
			string weapon = e.defeatBy;
			
			if(weapon.IndexOf("shadow")>-1){
				item().doStep();
			}
		}
	}
}
