/*
 * Steps quest 87 for each kill by the same defeatBy object, whatever the spell.
 */
using UnityEngine;

public class Quest87 : AbstractQuest {
	int prevspell;
	int count = 0;
	string prevweapon = string.Empty;

	public Quest87(int id) : base(id) {
	}
	
	public void handle(Transform enemy){
		EnemyBehaviour e = enemy.GetComponent<EnemyBehaviour>();
		if(e){
			int spell = e.affectedSpell;
			string weapon = e.defeatBy;

			// The first handled kill becomes the reference.
			if(prevweapon == string.Empty){
				prevweapon = weapon;
			}

			Debug.Log(spell+" "+weapon);
			if(weapon == prevweapon) {
				item().doStep();
			}else{
				reset();
				prevweapon = weapon;
				item().doStep();
			}
		}
	}
}
