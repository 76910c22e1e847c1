/*
 * A charging horse that moves down to its bottom height, then gallops between its side bounds,
 * turning a set number of times before leaving without counting as a kill. Its acceleration and
 * turn count depend on the level. It has no timed decisions: each landing or turn calls
 * doDecision, which restarts from zero speed and replays the gallop sounds.
 */
using UnityEngine;

public class NightmareBehaviour : EnemyBehaviour
{

	private int turnCount = 1;
	private float dltSpd = 0.004f;

	private BoxCollider2D hornCollider;

	public override void onStart()
	{
		base.onStart();
		atkPower = 8;
        dropRatePool = 20;
        dropRateChance = 2;
		pointValue = 50;

		if (Game.level < 20)
		{
			dltSpd = 0.05f;
			turnCount = 1;
		}
		else if (Game.level < 50)
		{
			dltSpd = 0.1f;
			turnCount = 2;
		}
		else if (Game.level < 60)
		{
			dltSpd = 0.15f;
			turnCount = 2;
		}
		else if (Game.level < 70)
		{
			dltSpd = 0.1f;
			turnCount = 2;
		}
		else
		{
			dltSpd = 0.15f;
			turnCount = 2;
		}

		// Converts to a per-update step: below level 20, 0.05/50 = 0.001 is added or removed each
		// update.
		dltSpd /= 50;
		bottom = convertY(96);
		hornCollider = transform.FindChild("horn").GetComponent<BoxCollider2D>();
		
		anim.AnimationEventTriggered = onTrigger;
	}

	private void onTrigger(tk2dSpriteAnimator arg1, tk2dSpriteAnimationClip arg2, int frame)
	{
		// An animation event on frame 3 lowers the horn hitbox centre from y 0.058 to 0.018; an
		// event on any other frame raises it back.
		if (frame != 3)
		{
			hornCollider.center = new Vector2(0.468f, 0.058f);
		}
		else
		{
			hornCollider.center = new Vector2(0.468f, 0.018f);
		}
	}

    protected override void tickDecisionTimer()
    {

    }

	public override void onUpdate()
	{
		base.onUpdate();

		if (reachBottom())
		{
			direction.y = 0;
			doDecision();
		}

		if (direction.x > 0)
		{
			// Moving right, it speeds up until convertX(360) and then slows; moving left, it
			// speeds up while above convertX(80).
			if (transform.position.x < convertX(360))
			{
				speed.x += dltSpd;
			}
			else
			{
				speed.x -= dltSpd;
			}
		}

		if (direction.x < 0)
		{
			if (transform.position.x > convertX(80))
			{
				speed.x += dltSpd;
			}
			else
			{
				speed.x -= dltSpd;
			}
		}

		if (direction.y == 0)
		{
			if (reachRight() || reachLeft())
			{
				direction.x = 0;
				
				if (turnCount == 0)
				{
					EnemyManager.Instance.decreaseEnemy();
					die(null, null);
				}
				else
				{
					flip();
					turnCount -= 1;
                    
                    // On the last turn both bounds are scaled by 1.5, so the final run goes
                    // further; with turnCount 2 it turns twice, and the third wall hit removes it.
                    if (turnCount == 0)
                    {
                        left *= 1.5f;
                        right *= 1.5f;
                    }
					
					doDecision();
				}
			}
		}
	}

	override public void pause()
	{
		base.pause();

		SoundManager.StopGallopSound(audio);
	}

	override public void unpause()
	{
		base.unpause();

		SoundManager.PlayGallopSound(SoundManager.GameAudio.nightmareGallop, audio);
	}

	protected override void doDecision()
	{
		float scale = transform.localScale.x;
		speed.x = 0;

		if (scale < 0)
		{
			direction.x = -1;
		}
		else
		{
			direction.x = 1;
		}

		if (turnCount >= 0)
		{
			SoundManager.StopGallopSound(audio);
			SoundManager.PlayGallopSound(SoundManager.GameAudio.nightmareGallop, audio);

			SoundManager.PlaySound(SoundManager.GameAudio.nightmareAttack);
		}
	}
	
	override public void die(tk2dSpriteAnimator arg1, tk2dSpriteAnimationClip arg2)
	{
		base.die(arg1, arg2);
		// Destroy takes effect at the end of the frame, so audio can still be stopped here.
		SoundManager.StopGallopSound(audio);
	}

	public override void getDamage(Transform weapon)
	{
		base.getDamage(weapon);
		transform.FindChild("horn").gameObject.GetComponent<HornBehaviour>().hide();
	}
} // NightmareBehaviour
