/*
 * Mounted half of a two-part boss. It alternates randomly between teleporting to the left or right
 * edge and breathing a fire shot in its facing direction. At life 9, 5 or 1 it plays its death
 * animation and activates the rider created at start; it comes back when the rider merges and
 * calls rise. Its collider is off while teleporting and on after each teleport-in.
 */
using UnityEngine;

public class Boss7SteedBehaviour : AbstractBossBehaviour
{	
	public Transform shot;
	public Transform fly;
	
	private const string teleportOutAnim = "steed_teleport_out";
	private const string teleportInAnim = "steed_teleport_in";
	private const string attackAnim = "steed_attack";		
	
	private int shotCount;
	private int shotTimer;
	
	private Transform flyRider;
	
	private int destination;
	private int teleportTimer = 1;
	
	public override void onStart ()
    {
        base.onStart();
		life = 12;
		
		idleAnim = "steed_idle";
		dieAnim = "steed_die";
		hitAnim = "steed_hit";
		
		// Holds off the first decision for 60 frames.
		decisionTimer = 60;
		
		// Rider created once here and kept inactive until onDieComplete.
		flyRider = Instantiate(fly) as Transform;
		flyRider.parent = transform.parent;
		flyRider.gameObject.SetActive(false);
		
		atkPower = 8;
		pointValue = 2000;
		SoundManager.PlaySound(SoundManager.GameAudio.boss1Crash);
		setXY(convertX(380), convertY (64)); 
		anim.Play(teleportInAnim);
		anim.AnimationCompleted = setIdle;
		setScaleX(-1);
		
		//disable colldider
		collider2D.enabled = false;
    }
	
	private void onTeleportOut(tk2dSpriteAnimator arg1, tk2dSpriteAnimationClip arg2)
	{
		// Destination 0 is the right edge facing left; 1 is the left edge facing right.
		if(destination == 0)
		{
			setX(convertX(416));
			setScaleX(-1);			
		}
		else
		{
			setX(convertX(0));
			setScaleX(1);
		}
		
		anim.Play(teleportInAnim);
		anim.AnimationCompleted = setIdle;
		decisionTimer = 30;
		teleportTimer = 60;		
	}
	
	public override void onUpdate ()
    {
        base.onUpdate ();
		if(state == "teleport")
		{

			// doDecision sets teleportTimer to 1, so the teleport begins on the next update; after
			// a teleport-in the timer is 60.
			if(--teleportTimer == 0)
			{
				play(teleportOutAnim);
				destination = Random.Range(0, 2);
				anim.AnimationCompleted = onTeleportOut;
				// Marking "shot" makes the next decision attack from the new spot.
				setState("shot");
				collider2D.enabled = false;
			}
		}
		
		--recoveryTimer;
	}
	
	private void doShot(tk2dSpriteAnimator arg1, tk2dSpriteAnimationClip arg2)
	{		
		play(idleAnim);
		decisionTimer = 100;
		
		Vector3 position = transform.position;
		// Muzzle 0.16 ahead in the facing direction. The shot gets the facing as direction, zero
		// speed and a flipped scale.
		position.x += 0.16f * transform.localScale.x;
		Transform shotT = Instantiate(shot, position, Quaternion.identity) as Transform;
		shotT.parent = transform.parent;
		Boss7FireShotBehaviour behaviour = shotT.gameObject.GetComponent("Boss7FireShotBehaviour") as Boss7FireShotBehaviour;
		behaviour.direction.x = transform.localScale.x;
		behaviour.direction.y = 0;
		behaviour.speed = Vector2.zero;	
		Vector3 scale = shotT.localScale;
		scale.x = transform.localScale.x*-1;
		shotT.localScale = scale;
	}
	
	private void attack(tk2dSpriteAnimator arg1, tk2dSpriteAnimationClip arg2)
	{
		// Cleared so a decision after this shot picks a new random move rather than attacking
		// again.
		state = "";
		play(attackAnim);
		anim.AnimationCompleted = doShot;
	}
	
	protected override void doDecision ()
	{
		if(state != "die")
		{
			if(state == "shot")
			{
				// A shot was queued: attack now.
				attack(null, null);
				return;
			}
			int rnum = Random.Range (0, 2);
			if(rnum == 0)
			{
				teleportTimer = 1;
				setState ("teleport");
			}
			else
			{
				setState("shot");
				setDecision (1);
			}
		}
	}
	
	private void onDieComplete(tk2dSpriteAnimator arg1, tk2dSpriteAnimationClip arg2)
	{
		flyRider.gameObject.SetActive(true);		
		flyRider.position = transform.position;
		Boss7Behaviour flyBehaviour = flyRider.gameObject.GetComponent("Boss7Behaviour") as Boss7Behaviour;
		flyBehaviour.init();		
	}
	
	protected override void onHitComplete (tk2dSpriteAnimator arg1, tk2dSpriteAnimationClip arg2)
    {
		// Cleared before the base handler so a pending animation callback cannot fire afterward.
		anim.AnimationCompleted = null;
		base.onHitComplete (arg1, arg2);			
		if(life == 9 || life == 5 || life == 1)
		{
			state = "die";			
			anim.Play(dieAnim);
			anim.AnimationCompleted = onDieComplete;
			collider2D.enabled = false;
		}
		else
		{
			doDecision();
		}
	}
	
	public void rise()
	{		
		state = "new";
		anim.Play(teleportInAnim);
		anim.AnimationCompleted = setIdle;
		setDecision(20);
		recoveryTimer = 50;
		// Re-enables the collider that the death branch turned off.
		collider2D.enabled = true;
	}
	
	private void setIdle(tk2dSpriteAnimator arg1, tk2dSpriteAnimationClip arg2)
	{
		play(idleAnim);
		collider2D.enabled = true;
	}
	
	/// <summary>
	/// Damage is ignored for 50 frames after a hit.
	/// </summary>
	public override void getDamage (Transform weapon)
	{
		if(recoveryTimer < 0)
		{
			setDecision (-1);	
			base.getDamage (weapon);			
			recoveryTimer = 50;
		}
	}
}
