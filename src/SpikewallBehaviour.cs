/*
 * Falling spike wall. It drops to a floor line, plays a rotate animation, and then slides
 * horizontally, accelerating every update, until it breaks near x=0. It cannot be damaged, frozen
 * or stunned. Its decision timer never ticks, so movement only starts from the rotate callback. If
 * it never hit the player, its death reports a dodge to the quest manager.
 */
using UnityEngine;

public class SpikewallBehaviour : EnemyBehaviour
{
	private float dltSpd;
	
	public override void onStart ()
	{
		base.onStart();

		// Higher levels get faster acceleration. For example, level 25 gives 0.1, which becomes
		// 0.1/50 = 0.002 added to speed.x per moving update.
		if (Game.level < 20)
		{
			dltSpd = 0.05f;
		}
		else if (Game.level < 30)
		{
			dltSpd = 0.1f;
		}
		else if (Game.level < 60)
		{
			dltSpd = 0.25f;
		}
		else if (Game.level < 70)
		{
			dltSpd = 0.4f;
		}
		else 
		{
			dltSpd = 0.5f;
		}
		
		dltSpd /= 50;

		//set stat
		pointValue = 0;
		atkPower = 10;
		dropRateChance = 2;
		dropRatePool = 20;

		bottom = convertY (92);
		canFrozen = false;
		canStuned = false;
	}
		
	protected override void tickDecisionTimer ()
	{

	}
	
	public override void onUpdate ()
	{
		if (direction.x != 0)
		{
			speed.x += dltSpd;
		}
		
		base.onUpdate();
		
		if (reachBottom()) 
		{
            direction.y = 0;
            anim.Play("rotate");
            anim.AnimationCompleted = onCompleteRotate;

			SoundManager.PlaySound(SoundManager.GameAudio.boss1Dash);
        }
		
		if (direction.x > 0)
		{
			// The wall breaks once it crosses ±0.16 in its direction of travel. Testing alive
			// together with destroyWall clearing it means the break happens once.
			if (transform.position.x > -0.16 && alive)
			{
				destroyWall();
				
				SoundManager.PlaySound(SoundManager.GameAudio.metalCrash);
			}
		}
		
		if (direction.x < 0)
		{
			if (transform.position.x < 0.16f && alive)
			{
				destroyWall();
			}
		}
	}

	private void destroyWall()
	{
		alive = false;

		anim.Play(dieAnim);
		anim.AnimationCompleted = this.die;

		// Snaps the broken wall to x=0.
		setX (0);
	}
	
    private void onCompleteRotate(tk2dSpriteAnimator arg1, tk2dSpriteAnimationClip arg2)
    {
        doDecision();
    }

	
	protected override void doDecision()
	{
		float scaleX = transform.localScale.x;
		
		// Moves opposite to its facing: a positive x scale heads toward -x.
		if (scaleX > 0)
		{
			direction.x = -1;
		}
		else
		{		
			direction.x = 1;
		}
	}
	
	public override void getDamage(Transform weapon)
	{
		
	}

	public override void die (tk2dSpriteAnimator arg1, tk2dSpriteAnimationClip arg2)
	{
		if (!isHitPlayer) 
		{
			GameModel.GetInstance().questManager.handleDodgeQuest(this);
		}


		base.die(arg1, arg2);
	}
	
	public override void froze()
	{
	

	}	

}
