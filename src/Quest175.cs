/*
 * Advances quest 175 for kills in a row during the same ninja jump, compared by jumpOrder.
 */
using UnityEngine;

public class Quest175 : AbstractQuest {
	int count;
	int prevjump;

	public Quest175(int id) : base(id) {
	}
	
	public void handle(Transform enemy){
		EnemyBehaviour e = enemy.GetComponent<EnemyBehaviour>();
		
		if(e){
			NinjaControl ninja = Game.playerControl() as NinjaControl;

			// The first kill of a new jump sets the count to 0, so a tier count of 3 needs four
			// kills in one jump.
			if(prevjump == ninja.jumpOrder){
				count++;

				if(count>=item().getTierCount()){
					item().completeTier();
				}
			}else{
				count = 0;
			}
			prevjump = ninja.jumpOrder;
		}
	}
}
