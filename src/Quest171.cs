/*
 * Steps quest 171 on each kill whose defeatBy contains "shadow"; any other kill resets it.
 */
using UnityEngine;

public class Quest171 : AbstractQuest {
	int count;

	public Quest171(int id) : base(id) {
	}
	
	public void handle(Transform enemy){
		EnemyBehaviour e = enemy.GetComponent<EnemyBehaviour>();

		if(e){
			string weapon = e.defeatBy;
			
			if(weapon.IndexOf("shadow")>-1){
				item().doStep();
			}else{
				reset();
			}
		}
	}
}
