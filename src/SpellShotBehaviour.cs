/*
 * Wizard spell projectile whose behaviour is chosen by type. Ruin spirals outward from the
 * player's position and leaves trails, dancing flame circles its parent, and the other types move
 * through the base class, with fire column and chain light also counting down a lifespan. Touching
 * an enemy records the spell type and then either freezes the enemy (ice spells) or damages it;
 * this repeats on every stay callback, and player contact is ignored. Dying also calls destoySpell
 * on the wizard controller when the wizard is playing.
 */
using UnityEngine;
using System;

public class SpellShotBehaviour : ShotBehaviour {
	
	public float angle;
	private int lifespan;
	
	public int type = -1;
	
	private float radius = 0.8f;
	
	private Vector3 basePos;
	
	private int spellRotateSpdModifier = 1;
	private int spellRotateSpd = 1;
	/// <summary>
	/// Reset to 1 each time it reaches 0, so ruin spawns a trail on every frame.
	/// </summary>
	private int nexttrail = 1;
	
	public override void onStart() {
		base.onStart();
		top = 3f;
		
		string[] spells = {"fire", "dancing_flame", "fire_column", "ice", "ice_storm", "light", "chain_light", "whisper", "ruin"};								
		// The index is type minus SPELL_FIRE, so type must be set before onStart and must map to
		// one of these nine names.
		anim.Play(spells[type - WizardControl.SPELL_FIRE]);
		
		if (type == WizardControl.SPELL_FIRE)
			speed.x = 0.09f;		
		else if (type == WizardControl.SPELL_WHISPER)
			speed.x = 0.07f;			
		else if (type == WizardControl.SPELL_LIGHT_BALL || type == WizardControl.SPELL_ICE || type == WizardControl.SPELL_ICE_STORM)
			speed.x = 0.0876f;
		
		if (type == WizardControl.SPELL_FIRE_COLUMN) {
			setY(1.28f);
			// 60 frames plus 5 per armor level plus 5, so armor level 2 gives 75 frames.
			lifespan = 60 + (Game.playerControl().getArmorLevel() + 1) * 5;
		}
		
		if (type == WizardControl.SPELL_CHAIN_LIGHT) {
			setY(1.28f);			
			// 49 frames for the wizard and 9 otherwise. Counting down from 49, x jumps at 40, 30,
			// 20 and 10 (four jumps), while counting down from 9 there are no jumps.
			lifespan = Game.player != "wizard" ? 9 : 49;		
		}
		
		if (type == WizardControl.SPELL_RUIN) {
			radius = 0f;
			basePos = Game.playerControl().gameObject.transform.position;
			speed = Vector2.zero;
			
			// A direction.y of 1 starts the spiral half a turn further round.
			if (direction.y == 1)
				angle += 180f;			
		}
						
		name = "spell" + Game.nameCounter++;
		
		// Armor level 3 or higher raises the dancing flame's rotation from 4 to 5 degrees per
		// frame.
		if (Game.playerControl().getArmorLevel() >= 3)
			spellRotateSpdModifier = 2;
		
		spellRotateSpd = 3 + spellRotateSpdModifier;
	}
	
	private void onTrailComplete(tk2dSpriteAnimator arg1, tk2dSpriteAnimationClip arg2) {		
		Destroy(arg1.gameObject);
	}

	public override void onUpdate() {
		if (type == WizardControl.SPELL_RUIN) {
			// The radius grows 0.04 per frame while the angle advances 4 degrees, so after one
			// full turn of 90 frames the spell is 3.6 units from its start point.
			radius += 0.04f;
			angle += 4;												
			float x = radius * Mathf.Cos(angle * Mathf.Deg2Rad) + basePos.x;
			float y = radius * Mathf.Sin(angle * Mathf.Deg2Rad) + basePos.y;	
			setXY(x, y);				
			
			// The spiral dies once it leaves the band between converted y -48 and 260.
			if ((transform.position.y <= convertY(-48)) || (transform.position.y >= convertY(260)))
				die(null, null);
			
			if (--nexttrail == 0) {
				nexttrail = 1;
				Transform trail = UnityEngine.Object.Instantiate(EffectsContainer.Instance.ruinsTail, transform.position , Quaternion.identity) as Transform;	
				trail.parent = transform.parent;
				trail.gameObject.GetComponent<tk2dSpriteAnimator>().Play("trail");					
				trail.gameObject.GetComponent<tk2dSpriteAnimator>().AnimationCompleted = onTrailComplete;
			}
		}
		else if (type == WizardControl.SPELL_DANCING_FLAME) {
			float y = (radius * Mathf.Sin(angle * Mathf.Deg2Rad));	
			float x = (radius * Mathf.Cos(angle * Mathf.Deg2Rad));
			
			// The orbit centre is the parent's position, at radius 0.8, so the flame follows
			// whatever object it is parented to.
			var pos = transform.parent.transform.position;																		
			setXY(x + pos.x, y + pos.y);			
			
			angle += spellRotateSpd;
		} else {			
			base.onUpdate();
			
			if (type == WizardControl.SPELL_FIRE_COLUMN) {				
				if (--lifespan == 0)
					die(null, null);								
			}
			
			if (type == WizardControl.SPELL_CHAIN_LIGHT) {				
				
				// On every tenth count the spell jumps by speed.x * 25 on top of its base
				// movement.
				if (lifespan % 10 == 0)
					setX(transform.position.x + speed.x * 50f / 2);
				
				if (--lifespan == 0)
					die(null, null);								
			}						
		}
	}
	
	public override void die(tk2dSpriteAnimator arg1, tk2dSpriteAnimationClip arg2) {
		// Calls destoySpell on the wizard controller before the base destroys the object.
		if (Game.player == "wizard")
			(Game.playerControl() as WizardControl).destoySpell();
		
		base.die (arg1, arg2);
	}	
	
	void OnTriggerEnter2D(Collider2D otherCollider) {
		
		var e = otherCollider.gameObject.GetComponent<EnemyBehaviour>();
		if (e != null) {	
							
			e.affectedSpell = type;						
			
			if ((type == WizardControl.SPELL_ICE) || (type == WizardControl.SPELL_ICE_STORM)) {
				if (e.isAlive() && e.canFrozen && !e.frozen)					
					e.froze();
			}
			else
				e.getDamage(transform);
		}
	}
	
	/// <summary>
	/// Enemy handling repeats on every stay callback, so getDamage is called again on each one; a
	/// freeze applies only while the enemy is not already frozen.
	/// </summary>
	void OnTriggerStay2D(Collider2D otherCollider) {		
		OnTriggerEnter2D(otherCollider);
	}
	
	protected override void onPlayerCollision(PlayerControl pc) {
		//Skip collision with player, damage is processed in EnemyBehaviour
	}
}
