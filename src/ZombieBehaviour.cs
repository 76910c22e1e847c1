/*
 * Buried enemy that wanders at a low height. When the player is within 0.1 horizontally, it stops,
 * shows mud, and then rises to attack. State moves from "down" to "up" (30 updates of preattack),
 * then to "attack" (raised to convertY(72) for 90 updates), and then back to "down" through
 * doDecision. Contact only hurts the player during "attack".
 */
using UnityEngine;

public class ZombieBehaviour : EnemyBehaviour
{
	private bool needUp; 	
	private Transform mud;

	public override void onStart ()
	{
		base.onStart();
		top = convertY (104);

        mud = transform.FindChild("mud");
        mud.renderer.enabled = false;

        pointValue = 8;
        atkPower = 10;
        dropRateChance = 2;
        dropRatePool = 20;
    }

	
	public override void onUpdate()
	{
		// Excluding up, new and attack stops the trigger from restarting a rise that is already
		// under way.
		if (Mathf.Abs(Game.getPlayerPos().x - transform.position.x) < 0.1f && state != "up" && state != "new" && state != "attack")
		{
			state = "up";
			anim.Play("preattack");
			direction.x = 0;

			mud.renderer.enabled = true;
			decisionTimer = 30;
		}

		base.onUpdate ();
		
		if (reachTop()) 
		{
			direction.y = 0;
			decisionTimer = UnityEngine.Random.Range(10, 20);
		}
		
		// Outside the left or right limit it stops and re-decides at once.
		if (transform.position.x > right || transform.position.x < left)
		{
			direction.x = 0;
			
			doDecision();
		}
	}

	private void attack (tk2dSpriteAnimator arg1, tk2dSpriteAnimationClip arg2)
	{
		anim.AnimationCompleted = null;

		anim.Play("attack");
		top = convertY (72);
		setY(top);
		state = "attack";

		decisionTimer = 90;
        mud.renderer.enabled = false;
    }
	
	protected override void doDecision()
	{
		if (alive)
		{
			if (state == "up")
			{
				// attack ignores its callback arguments, so it can be called directly with nulls.
				attack(null, null);
				return;
			}
			else if (state == "attack")
			{
				// Ends the attack by returning the resting height to convertY(104) before the new
				// wandering step.
				anim.Play("idle");
				top = convertY (104);
			}


			state = "down";
			
			int ran = UnityEngine.Random.Range(0, 3);
			decisionTimer = UnityEngine.Random.Range(30, 40);
			
			if (ran == 0)
			{
				direction.x = 0;
				decisionTimer = UnityEngine.Random.Range(10, 20);
			}
			else if (ran == 1)
			{
				direction.x = -1;				
			}
			else
			{
				direction.x = 1;	
			}

			if (direction.x != 0)
			{
				// Faces opposite to the sign of its movement.
				setScaleX(-direction.x);
			}
		}
	}

	protected override void hitPlayer(Collider2D otherCollider)
	{
        if (state == "attack")
        {
            base.hitPlayer(otherCollider);
        }
	}


	public override void getDamage(Transform weapon)
	{
		base.getDamage(weapon);
		// Any damage also moves it to the attack height, convertY(72).
		setY (convertY (72));
	}

}
