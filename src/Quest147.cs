/*
 * Steps quest 147 for each kill by the same defeatBy object as the previous kill.
 */
using UnityEngine;

public class Quest147 : AbstractQuest {
	private string prevweapon;
	private int count;
	
	public Quest147(int id) : base(id) {
	}

	/// <summary>
	/// Progress is kept once the item is complete in the current game.
	/// </summary>
	public override void reset(){
		if(item().isCompleteInGame() == false){
			base.reset();
		}
	}
	
	public void handle(Transform enemy){
		EnemyBehaviour e = enemy.GetComponent<EnemyBehaviour>();
		if(e){
			string defeatBy = e.defeatBy;
			if(defeatBy == prevweapon){
				item().doStep();
			}else{
				// A kill by a new object becomes the new reference, and that kill adds no step.
				prevweapon = defeatBy;
				count = 0;
				reset();
			}
		}
	}
}
