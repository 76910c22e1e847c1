/*
 * Advances quest 92 for kills in a row by the same defeatBy object when affectedSpell is 0.
 */
using UnityEngine;

public class Quest92 : AbstractQuest {
	int prevspell;
	string prevweapon = string.Empty;
	int count = 1;

	public Quest92(int id) : base(id) {
	}
	
	public void handle(Transform enemy){
		EnemyBehaviour e = enemy.GetComponent<EnemyBehaviour>();
		if(e){
			int spell = e.affectedSpell;
			string weapon = e.defeatBy;
			// Kills with any other affectedSpell are skipped and do not break the run.
			if(spell == 0){
				if(prevweapon == weapon){
					count++;
					if(count>=item().getTierCount()){
						item().completeTier();
					}
				}else{
					prevweapon = weapon;
					count = 1;
				}
			}
		}
	}
}
