/*
 * Steps quest 85 for each light-ball kill by the same defeatBy object.
 */
using UnityEngine;

public class Quest85 : AbstractQuest {
	int prevspell;
	string prevweapon = string.Empty;
	int count = 1;

	public Quest85(int id) : base(id) {
	}
	
	public void handle(Transform enemy){
		EnemyBehaviour e = enemy.GetComponent<EnemyBehaviour>();
		if(e){
			int spell = e.affectedSpell;
			string weapon = e.defeatBy;

			// The first kill after a reset becomes the reference, even if it was not a light-ball
			// kill.
			if(prevweapon == string.Empty){
				prevweapon = weapon;
			}
			
			if(spell == WizardControl.SPELL_LIGHT_BALL) {
				if(weapon == prevweapon){
					item().doStep();
				}else{
					reset();
					prevweapon = string.Empty;
				}
			}
		}
	}
}
