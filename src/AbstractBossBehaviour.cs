/*
 * Shared base for bosses built on EnemyBehaviour. Each accepted hit takes one point of life and
 * plays the hit animation, and both damage and contact damage are ignored while that animation
 * runs. The blow that empties life goes to the base damage path. Subclasses use the helpers here
 * to face the player, steer toward a point, set state and the decision timer, and restart an
 * animation with no leftover completion callback.
 */
using UnityEngine;

public class AbstractBossBehaviour : EnemyBehaviour
{
	protected int life;
	public float startTime = 0;
	protected float endX;
	protected float endY;
	protected int travelTime;

	protected int recoveryTimer = -1;

	public override void onStart ()
	{
		base.onStart();
		
		startTime = 0;
		canFrozen = false;
		canStuned = false;
	}


	protected virtual void onHitComplete(tk2dSpriteAnimator arg1, tk2dSpriteAnimationClip arg2)
	{
		anim.Play(idleAnim);
		state = string.Empty;
	}
	
	protected override void hitPlayer (Collider2D otherCollider)
	{		
		if (state != hitAnim)
		{
			base.hitPlayer(otherCollider);
		}
	}


	public override void getDamage(Transform weapon)
	{
		if (alive && state != hitAnim)
		{
			SoundManager.PlaySound(SoundManager.GameAudio.enemyHurt);
			
			// Each accepted hit costs one life. When it reaches zero, the hit animation becomes
			// the death animation, so the base death handling plays it.
			if (--life <= 0)
			{
				dieAnim = hitAnim;
				setState(hitAnim);
				
				base.getDamage(weapon);
				
				// Clearing the callback keeps onHitComplete from returning the boss to idle and
				// clearing state after the killing blow.
				anim.AnimationCompleted = null;

				if (anim.GetClipByName("hitfinal") != null)
				{
					anim.Play("hitfinal");
				}

				anim.Resume(); //force to play hit anim
            }
            else
            {
                anim.Play(hitAnim);
                setState(hitAnim);
                // After a hit that doesn't kill, onHitComplete goes back to idle and clears state,
                // which lets damage through again.
                anim.AnimationCompleted = onHitComplete;
			}

		}
	}
	


	protected int getPlayerDirectionX ()
	{
		if (Game.getPlayerPos().x < transform.position.x)
		{
			return -1;
		}
		else
		{
			return 1;
		}
	}
	
	protected int getPlayerDirectionY()
	{
		if (Game.getPlayerPos().y < transform.position.y)
		{
			return -1;
		}
		else
		{
			return 1;
		}
	}
	
	public virtual void dissolve()
	{
		dieAnim = "die";
		anim.Play(dieAnim);
		anim.AnimationCompleted = die;
	}
	
	protected virtual void lookToPlayer()
	{
		Vector3 pos = Game.getPlayerPos();

		setScaleX(pos.x > transform.position.x ? 1 : -1);
	}
	
	
	protected void setState(string _state)
	{
		state = _state;
	}
	
	protected void setDecision(int _t)
	{
		decisionTimer = _t;
	}
	
	/// <summary>
	/// Clears the callback and stops first, so a callback meant for the previous clip cannot fire
	/// when this one ends.
	/// </summary>
	protected void play(string _anim)
	{
		anim.AnimationCompleted = null;
		anim.Stop();
		anim.Play(_anim);
	}

	protected void setDirection(float x, float y)
	{
		endX = x;
		endY = y;

		// Speed is chosen so that travelTime steps cover the distance. For example, going from x=0
		// to x=4 with travelTime 20 gives speed.x 0.2. A zero travelTime stores the target but
		// leaves speed and direction unchanged, which avoids dividing by zero.
		if (travelTime != 0)
		{
			speed.x = Mathf.Abs((x - transform.position.x) / travelTime);
			speed.y = Mathf.Abs((y - transform.position.y) / travelTime);

			direction.x = x > transform.position.x ? 1 : -1;	
			direction.y = y >= transform.position.y ? 1 : -1;
		}

	}


	protected virtual void stop()
	{
		direction.y = 0;
		direction.x = 0;
	}
}
