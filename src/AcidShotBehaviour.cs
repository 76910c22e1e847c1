/*
 * Enemy acid drop that falls until it reaches a fixed floor height, then becomes a puddle that
 * stays until its frame countdown runs out or it leaves a side edge. Armor with id 73 blocks the
 * damage and reports the protection to the quest manager only once per drop, while item id 7
 * lowers the damage to 3.
 */
using UnityEngine;

public class AcidShotBehaviour : ShotBehaviour {

	private int lifespan = 0;
	private bool isProtected;
	
	public override void onStart() {
		base.onStart();
		anim.Play("acid_drop");
		
		bottom = this.convertY(96f);
		// Frame count for the whole drop, puddle phase included; at level 20 it is 100 to 119,
		// because the integer Random.Range excludes its upper bound.
		lifespan = 100 + Random.Range(0, Game.level);
		speed = new Vector2(0.03f, 0.06f);
		atkPower = 5;
		isPlayerShot = false;
	}
	
	public override void onUpdate() {
		base.onUpdate();
		
		if ((transform.position.x <= left) || (transform.position.x >= right)) {
			Destroy(gameObject);
		}
		
		if ((transform.position.y <= bottom) && (direction.y < 0)) {
			anim.Play("acid_puddle");
			direction.y = 0;
			SoundManager.PlaySound(SoundManager.GameAudio.puddleSplash);
		}
		
		// Decremented on every update, whether the drop is still falling or already a puddle.
		if (--lifespan <= 0) {
			Destroy(gameObject);
		}
	}
	
	protected override void onPlayerCollision(PlayerControl pc) {
		if (Game.playerControl().getArmor().id == 73) {
			if (!isProtected)
				GameModel.GetInstance().questManager.handleAcidProtect();
			isProtected = true;
		} else {
			if (Game.playerControl().getItem().id == 7)
				atkPower = 3;
			pc.getDamage(gameObject);
		}
	}
	
}
