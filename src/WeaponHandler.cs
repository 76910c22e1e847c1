/*
 * Handles a player weapon's trigger contacts. It damages any enemy touched, destroys skull shots
 * when the player is allowed to, hits boss-4 shots, and makes a ninja slash with the protection
 * scroll drop its fire shield when it meets an enemy or a hostile shot.
 */
using UnityEngine;

public class WeaponHandler : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	/// <summary>
	/// While contact lasts, the full enter handling repeats on every physics step.
	/// </summary>
	void OnTriggerStay2D(Collider2D otherCollider)
	{
			OnTriggerEnter2D(otherCollider);
	}
	
	void OnTriggerEnter2D(Collider2D otherCollider)
	{		
		EnemyBehaviour enemyScript = otherCollider.gameObject.GetComponent<EnemyBehaviour>();
		if(enemyScript != null){
			enemyScript.getDamage(transform);	
		}
		
		if(Game.player=="ninja" && Game.playerControl().getItem().id == NinjaControl.PROTECTION_SCROLL && name =="slash"){
			ShotBehaviour shotScript = otherCollider.gameObject.GetComponent<ShotBehaviour>();
			// && binds tighter than ||, so the shield drops for a shot that is not the player's,
			// or for any enemy.
			if(shotScript != null && !shotScript.isPlayerShot || enemyScript != null){
				(Game.playerControl() as NinjaControl).hideFireShield();
			}			
		}	
		
		if(Game.playerControl().canDestroySkull){			
			SkullShotBehaviour skullShot = otherCollider.gameObject.GetComponent<SkullShotBehaviour>();
			if(skullShot!= null){
				GameModel.GetInstance().questManager.handleKillEnemy(skullShot.transform);	
				skullShot.getDamage();
			}			
		}	
		
		Boss4ShotBehaviour boss4Shot = otherCollider.gameObject.GetComponent<Boss4ShotBehaviour>();
		if(boss4Shot != null){
			boss4Shot.getDamage();
		}
	}
}
