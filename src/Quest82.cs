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
			
			if(EnemyStatic.isFly(enemy.tag)){
				hitFly = true;
			}else{
				hitGround = true;
			}
			
			if(spell == 13){
				if(weapon == prevweapon){
					if(hitGround && hitFly){
						item().completeTier();
					}
				}else{
					prevweapon = weapon;
				}
			}
		}
	}
}
