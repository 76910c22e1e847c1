/*
 * Steps quest 86 for each chain-light kill by the same defeatBy object.
 */
using UnityEngine;

public class Quest86 : AbstractQuest {
	int prevspell;
	int count = 0;
	string prevweapon = string.Empty;

	public Quest86(int id) : base(id) {
	}
	
	public void handle(Transform enemy){
		EnemyBehaviour e = enemy.GetComponent<EnemyBehaviour>();
		if(e){
			int spell = e.affectedSpell;
			string weapon = e.defeatBy;

			// The first kill after a reset becomes the reference, even if it was not a chain-light
			// kill.
			if(prevweapon == string.Empty){
				prevweapon = weapon;
			}
			
			if(spell == WizardControl.SPELL_CHAIN_LIGHT) {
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
