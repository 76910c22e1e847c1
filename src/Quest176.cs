/*
 * Completes quest 176 when a ground enemy and a flying enemy are both killed within 1.1 seconds of
 * each other.
 */
using UnityEngine;

public class Quest176 : AbstractQuest {
	float prevtime;
	bool hitGround;
	bool hitFly;

	public Quest176(int id) : base(id) {
	}
	
	public void handle(Transform enemy){
		EnemyBehaviour e = enemy.GetComponent<EnemyBehaviour>();
		if(e){
			float time = Time.time;
			
			if(EnemyStatic.isFly(enemy.tag)){
				hitFly = true;
			}else{
				hitGround = true;
			}
			
			// A gap of 1.1 s or more drops earlier hits, leaving only this kill's category; for
			// example, a ground kill at 0 s and a flying kill at 1.0 s complete the tier.
			if(time - prevtime < 1.1f){
				if(hitGround && hitFly){
					item().completeTier();
				}
			}else{
				hitFly = EnemyStatic.isFly(enemy.tag);
				hitGround = !hitFly;
			}
			prevtime = time;
		}
	}
}
