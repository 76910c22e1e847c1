/*
 * A flyer driven by a state string: it descends until it is below convertY(20), patrols sideways,
 * dives when lined up with the player, waits at the bottom, then climbs back and patrols again.
 * The lvl suffix picks the animation clips, and "2" also gives stronger stats and longer patrol
 * legs. Its decision timer counts only in onUpdate's fallback branch, so it pauses on updates
 * where a state change happens.
 */
using System;
using UnityEngine;

public class CouatlBehaviour : EnemyBehaviour
{
	private string atkAnim;
	public string lvl = string.Empty;

	public override void onStart()
	{
		base.onStart();

		anim.Play("idle" + lvl);
		idleAnim = "idle" + lvl;
		dieAnim = "die" + lvl;
		atkAnim = "attack" + lvl;

		pointValue = 12;
		atkPower = 10;
        dropRateChance = 3;
        dropRatePool = 20;

		if (lvl == "2")
		{
			pointValue = 15;
			atkPower = 12;
            dropRateChance = 2;

			speed.x = 0.04f;
		}

		pushBackAffect = true;
	}

    /// <summary>
    /// Left empty so base.onUpdate does not tick the timer; onUpdate ticks it itself.
    /// </summary>
    protected override void tickDecisionTimer()
    {

    }

	public override void onUpdate()
	{
		base.onUpdate();

		if (transform.position.y < convertY(20) && direction.y < 0 && state == "new")
		{
			state = "up";
			direction.y = 0;
			doDecision();
			top = convertY(12);
			bottom = convertY(88);
			speed.y = 0.08f;
		}

        else if (transform.position.y <= bottom && state == "down")
		{
			anim.Play(idleAnim);
			state = "wait";
		}

        else if (transform.position.y >= top && state == "up")
        {
			doDecision();
		}

        else
        {
            base.tickDecisionTimer();
        }

		if (state == "horizontal")
		{
            if (Mathf.Abs(Game.getPlayerPos().x - transform.position.x) < 0.1f)
            {
				followPlayer();
				// This count keeps running during the dive, so the wait at the bottom ends 70
				// ticks after the dive began, not after landing.
				decisionTimer = 70;
				if (lvl == "2")
				{
					decisionTimer = 65;
				}
			}
		}

		if (transform.position.x > Game.right || transform.position.x < Game.left)
		{
			direction.x = 0;
			doDecision();
		}
	}

	private void followPlayer()
	{
		state = "down";

		direction.y = -1;
		direction.x = 0;
		speed.y = 0.04f;

		anim.Play(atkAnim);
	}

	protected override void doDecision()
	{
		if (state == "wait")
		{
			state = "up";
			direction.y = 1;
			speed.y = 0.08f;
		}
		else
		{
			// Int Range excludes the maximum, so rand is 0, 1 or 2; 0 gives a short pause of 10 to
			// 19 updates instead of a move.
			int rand = UnityEngine.Random.Range(0, 3);
            direction.y = 0;
			state = "horizontal";
			decisionTimer = UnityEngine.Random.Range(30, 40);
			
			if (lvl == "2")
			{
				decisionTimer = UnityEngine.Random.Range(60, 70);
			}
			
			if (rand == 0)
			{
				direction.x = 0;
				decisionTimer = UnityEngine.Random.Range(10, 20);
			}
            else if (rand == 1)
			{
				direction.x = -1;
				setScaleX(1);
			}
			else
			{
				direction.x = 1;
				setScaleX(-1);
			}
		}
	}
} // CouatlBehaviour
