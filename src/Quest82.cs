/*
 * Completes quest 82 when one fire column object kills both a flying enemy and a ground enemy.
 */
using UnityEngine;

public class Quest82 : AbstractQuest {
	int prevspell;
	string prevweapon;
	bool hitGround;
	bool hitFly;

	public Quest82(int id) : base(id) {
	}
	
	public void handle(Transform enemy){
		EnemyBehaviour e = enemy.GetComponent<EnemyBehaviour>();
		if(e){
			int spell = e.affectedSpell;
			string weapon = e.defeatBy;
			
			if(spell == WizardControl.SPELL_FIRE_COLUMN && EnemyStatic.isFly(enemy.tag)){
				hitFly = true;
			}else if(spell == WizardControl.SPELL_FIRE_COLUMN){
				hitGround = true;
			}
			
			// A new fire column becomes the reference, and its flags reset to this kill's category
			// only.
			if(spell == WizardControl.SPELL_FIRE_COLUMN){
				if(weapon == prevweapon){
					// For example, column A kills a ground enemy and then a flier: the second kill
					// finds both flags set and completes the tier.
					if(hitGround && hitFly){
						item().completeTier();
					}
				}else{
					prevweapon = weapon;
					hitFly = EnemyStatic.isFly(enemy.tag);
					hitGround = !hitFly;
				}
			}
		}
	}
}
