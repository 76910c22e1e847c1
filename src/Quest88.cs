/*
 * Steps quest 88 for ruin kills whose defeatBy numbers, read from character 5 onward, stay within
 * 2 of the first kill in the streak.
 */
using UnityEngine;

public class Quest88 : AbstractQuest {
	int prevspell;
	int count;
	string prevweapon = string.Empty;

	public Quest88(int id) : base(id) {
	}
	
	public void handle(Transform enemy){
		EnemyBehaviour e = enemy.GetComponent<EnemyBehaviour>();
		if(e){
			int spell = e.affectedSpell;
			
			if(spell == WizardControl.SPELL_RUIN){
				string weapon = e.defeatBy;

				if(prevweapon == string.Empty){
					prevweapon = weapon;
				}
				
				Debug.Log(spell+" "+weapon+" "+prevweapon);
				Debug.Log(prevweapon.Substring(5));
				// int.Parse throws unless the text from index 5 onward is an integer, so only ruin
				// kills with such defeatBy values reach this point.
				int previous = int.Parse(prevweapon.Substring(5));
				int current = int.Parse(weapon.Substring(5));
				// prevweapon stays fixed while the streak lasts: with a reference of 10, kills
				// numbered 12 and then 8 both step, but 13 resets.
				if(Mathf.Abs(previous-current)<=2) {
					item().doStep();
				}else{
					reset();
					prevweapon = string.Empty;
				}
			}
		}
	}
}
