/*
 * Steps quest 173 through doStep, which is called from outside. Any enemy kill passed to handle
 * resets the progress.
 */
using UnityEngine;

public class Quest173 : AbstractQuest {
	int count;
	bool killInJump;

	public Quest173(int id) : base(id) {
	}
	
	public void handle(Transform enemy){
		EnemyBehaviour e = enemy.GetComponent<EnemyBehaviour>();
		if(e){
			reset();
		}
	}
	
	public void doStep(){
		item().doStep();
	}
}
