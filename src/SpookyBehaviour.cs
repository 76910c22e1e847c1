/*
 * Ghost enemy that descends until it passes convertY(8), then chases horizontally toward the
 * player's side. After that it switches between random vertical drifts or stops and another
 * horizontal chase. The level "2" variant re-decides when it reaches a side, chases longer, and
 * drifts in very short steps.
 */
using UnityEngine;

public class SpookyBehaviour : EnemyBehaviour
{
	public string lvl = string.Empty;

    public override void onStart ()
	{
		base.onStart();
		anim.Play("idle" + lvl);
		
		dieAnim = "die" + lvl;
		pointValue = 8;
		atkPower = 8;
		dropRateChance = 3;
		dropRatePool = 20;
		
		if (lvl == "2")
		{
			pointValue = 10;
			atkPower = 10;
			dropRateChance = 2;
		}

        pushBackAffect = true;
	}

	
	public override void onUpdate ()
	{
		base.onUpdate();

        if (state != "horizontal")
        {

            // Only the first descent (state "new", moving in -y) triggers this. followPlayer
            // immediately changes state to "horizontal", so it cannot fire again.
            if (transform.position.y < convertY(8) && direction.y < 0 && state == "new")
            {
                state = "up";
                direction.y = 0;

                followPlayer();

                // Sets the vertical band for later drifting. Its bottom is convertY(74) when the
                // player is "tamer".
                top = convertY(8);
                bottom = convertY(62);
                if (Game.player == "tamer")
                {
                    bottom = convertY(74);
                }
            }
        }

        if (lvl == "2")
        {
            
            if (reachRight() || reachLeft())
            {
                direction.x = 0;
                doDecision();
            }
        }
	}

	private void followPlayer()
	{
        state = "horizontal";

		Vector3 pos = Game.getPlayerPos();

        direction.y = 0;
        // Heads toward the player's x and faces the same way. A ghost exactly at the player's x
        // goes +x.
        if (transform.position.x <= pos.x)
        {
			direction.x = 1;
			setScaleX(1);
			
		}
        else if (transform.position.x > pos.x)
        {
			direction.x = -1;	
			setScaleX(-1);			
		}
		
		decisionTimer = UnityEngine.Random.Range(75, 110);
		if (lvl == "2")
		{
			decisionTimer = UnityEngine.Random.Range(100, 150);
		}	

	}
	
	
	protected override void doDecision()
	{
        // After a vertical drift, the next decision always starts another chase at the player. A
        // "stop" result leads to another random pick instead.
        if (state == "up" || state == "down")
        {
			followPlayer();
			return;
		}
		
		int ran = UnityEngine.Random.Range(0, 3);
		direction.x = 0;
		
		if (ran == 0)
		{
			state = "stop";	
			direction.y = 0;
		}
		else if (ran == 1)
		{
            if (state != "up")
            {
				state = "down";
				direction.y = 1;
			}
		}
		else if (ran == 2)
		{
            if (state != "down")
            {
				state = "up";
				direction.y = -1;
			}
		}
		
		// Drift steps last 10 to 19 updates, or 5 for level 2.
		decisionTimer = UnityEngine.Random.Range(10, 20);	
		if (lvl == "2")
		{
			decisionTimer = 5;
		}	
	}
}
