/*
 * Completes quest 146 after kills by each of eleven defeatBy patterns, checked by substring.
 */
using UnityEngine;

public class Quest146 : AbstractQuest {
	bool slime;
	bool slime2;
	bool slime3;
	bool slime4;
	bool spooky;
	bool spooky2;
	bool couatl;
	bool couatl2;
	bool zombie;
	bool ghost;
	bool nightmare;

	public Quest146(int id) : base(id) {
	}
	
	public void handle(Transform enemy){
		EnemyBehaviour e = enemy.GetComponent<EnemyBehaviour>();
		if(e){
			string weapon = e.defeatBy;
			
			// The "slime_" pattern keeps the plain slime flag apart from the slime2, slime3 and
			// slime4 flags.
			if(weapon.IndexOf("slime_")>-1){
				slime = true;
			}
			if(weapon.IndexOf("slime2")>-1){
				slime2 = true;
			}
			if(weapon.IndexOf("slime3")>-1){
				slime3 = true;
			}
			if(weapon.IndexOf("slime4")>-1){
				slime4 = true;
			}
			// A name containing "spooky2" also contains "spooky", so one such kill sets both
			// flags; the same holds for couatl2 and couatl.
			if(weapon.IndexOf("spooky")>-1){
				spooky = true;
			}
			if(weapon.IndexOf("spooky2")>-1){
				spooky2 = true;
			}
			if(weapon.IndexOf("couatl")>-1){
				couatl = true;
			}
			if(weapon.IndexOf("couatl2")>-1){
				couatl2 = true;
			}
			if(weapon.IndexOf("zombie")>-1){
				zombie = true;
			}
			if(weapon.IndexOf("ghost")>-1){
				ghost = true;
			}
			if(weapon.IndexOf("nightmare")>-1){
				nightmare = true;
			}
			
			// The flags are never cleared here, so once all eleven are set, every later handled
			// kill calls completeTier again.
			if(slime && slime2 && slime3 && slime4 && spooky && spooky2 && couatl && couatl2 && zombie && ghost && nightmare){
				item().completeTier();
			}
		}
	}
}
