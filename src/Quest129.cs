/*
 * Advances quest 129 when enemies hit by the wave arrow are killed by the same defeatBy object in
 * a row.
 */
using UnityEngine;

public class Quest129 : AbstractQuest {
	private string prevweapon = "spell0";
	private int count = 0;
	
	public Quest129(int id) : base(id) {
	}
	
	public void handle(Transform enemy){
		EnemyBehaviour e = enemy.GetComponent<EnemyBehaviour>();
		if(e && e.affectedSpell == ArcherControl.WAVE_ARROW){
			string defeatBy = e.defeatBy;
			// A new defeatBy starts the run at 1, so the initial 0 only matters for a first kill
			// that matches "spell0".
			if(defeatBy == prevweapon){
				count++;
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
