/*
 * A phantom that zigzags toward the opposite side: vertical legs to its top or bottom alternate
 * with 25-update horizontal steps. It disappears uncounted once it crosses its widened side
 * bounds.
 */
using UnityEngine;

public class PhantomBehaviour : EnemyBehaviour
{
	private bool directionRight;
	private int wayX;
	private float tempdirY;
	
	public override void onStart()
	{
		base.onStart();
		pointValue = 25;
		atkPower = 10;
        dropRateChance = 3;
        dropRatePool = 20;
	}

    protected override void tickDecisionTimer()
    {

    }
    
	public override void onUpdate()
	{
		base.onUpdate();
		
		if (state == "new")
		{
			top = convertY(0);
			bottom = convertY(128);
			left *= 1.5f;
			right *= 1.5f;
			doDecision();
		}
		
		if (direction.x == 0)
		{
			if (reachBottom() || reachTop())
			{
				direction.y = 0;
				direction.x = directionRight ? 1 : -1;
				wayX = 25;
			}
		}
		
		if (direction.x != 0)
		{
			wayX -= 1;
			if (wayX <= 0)
			{
				// The next vertical leg heads toward the other half: above 0 it goes down, at or
				// below 0 it goes up.
				direction.y = transform.position.y > 0 ? -1 : 1;
				direction.x = 0;
			}
		}
		
		if (transform.position.x >= right || transform.position.x <= left)
		{
			EnemyManager.Instance.decreaseEnemy();
			die(null, null);
		}
	}
	
	protected override void doDecision()
	{
		state = string.Empty;
		
		if (transform.position.x < 0)
		{
			directionRight = true;
		}
		else
		{
			directionRight = false;
		}
	}
} // PhantomBehaviour
