/*
 * Advances quest 150 for a run of kills by the same object whose defeatBy contains
 * "dismountattack".
 */
using UnityEngine;

public class Quest150 : AbstractQuest {
	private string prevweapon;
	private int count;
	
	public Quest150(int id) : base(id) {
	}
	
	public void handle(Transform enemy){
		EnemyBehaviour e = enemy.GetComponent<EnemyBehaviour>();
		if(e){
			string weapon = e.defeatBy;
			
			// Any kill that breaks the run becomes the new reference with count 1, even if it is
			// not a dismount attack.
			if(weapon == prevweapon && weapon.IndexOf("dismountattack")>-1){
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
