/*
 * Advances quest 130 when enemies are killed by the same explosion while the trap arrow is
 * equipped. A different explosion starts a new run at 1.
 */
using UnityEngine;

public class Quest130 : AbstractQuest {
	private string prevweapon = "spell0";
	private int count = 1;

	public Quest130(int id) : base(id) {
	}
	
	public void handle(Transform enemy){
		EnemyBehaviour e = enemy.GetComponent<EnemyBehaviour>();

		// The equipped item is checked at the time of the kill, not at the time of the shot.
		if(e && Game.playerControl().getItem().id == ArcherControl.TRAP_ARROW && e.defeatBy.IndexOf("explosion")>-1){
			string defeatBy = e.defeatBy;
			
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
