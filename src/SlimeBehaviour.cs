/*
 * Slime enemy whose stats and speeds come from the lvl suffix, which also picks its idle and die
 * clip names. It starts at convertY(160), moves until reachTop, and then wanders horizontally on
 * random decisions. Level "4" switches to a cosine bounce instead. It can only hurt the player
 * once its y passes convertY(105), and pushback turns on once y passes convertY(117).
 */
using UnityEngine;

public class SlimeBehaviour : EnemyBehaviour
{
	public string lvl = string.Empty;

    private float deltaSpdX;
    private float storedSpeedX;
    private int cosAngle;

    private bool collidable;
    private bool canHurt;

	public override void onStart ()
	{
		base.onStart();
		anim.Play("idle" + lvl);
		
		dieAnim = "die" + lvl;
		pointValue = 4;
		atkPower = 7;
		dropRateChance = 3;
		dropRatePool = 20;
		
		speed.x = 0.02f;
		speed.y = 0.01f;
		
		if (lvl == "2")
		{
			speed.x = 0.04f;
			speed.y = 0.02f;
			pointValue = 6;
			atkPower = 8;
			dropRateChance = 2;
		}
		
		if (lvl == "3")
		{
			speed.x = 0.06f;
			speed.y = 0.02f;
			pointValue = 8;
			atkPower = 10;
			dropRateChance = 2;
		}

        if (lvl == "4")
        {
            
            pointValue = 10;
            speed.y = 0.02f;
            atkPower = 11;
            dropRateChance = 2;
        }

		top = 0.44f;
		dropRateChance = 3;
		dropRatePool = 20;

        collidable = true;
        setY (convertY (160));
	}


  
	public override void onUpdate ()
	{	
        base.onUpdate();

        // pushBackAffect starts false here, and the check runs until the height is reached, after
        // which it stays set.
        if (!pushBackAffect)
        {
           
            if (transform.position.y > convertY(117))
            {
                collidable = true;
                pushBackAffect = true;
            }
        }

        if (transform.position.y > convertY(105))
        {
            canHurt = true;
        }
	
		if (reachTop())
		{
			direction.y = 0;
			
			doDecision();
            state = "ready";
		
            
            // Level 4 leaves the band logic behind: bottom and top are widened, and the height is
            // driven by cosAngle from then on.
            if(lvl == "4")
            {
                state = "bounce";
                
                bottom = 0.45f;
                top = 15f;
                direction.y = 0;
                speed.y = -0.08f;
                cosAngle = 90;
                
            }
		}

        if (state == "bounce" && !frozen)
        {
            // Height is convertY(85 + 46·cos angle): 85 at 90°, 39 at 180°, and 85 again at 270°.
            // The angle rises by 4 per update and wraps to 90 after 270, so one bounce takes 46
            // updates. Frozen slimes hold still.
            setY(convertY(85 + Mathf.Cos(cosAngle * Mathf.Deg2Rad) * 46));
            if (cosAngle < 270)
            {
                cosAngle += 4;
            }
            else
            {
                cosAngle = 90;
            }
        }
    
        // At the game's left or right limit, horizontal motion stops until the next decision picks
        // a direction.
        if (transform.position.x > Game.right || transform.position.x < Game.left)
        {
            direction.x = 0;
        }
    }


    protected override void hitPlayer(Collider2D otherCollider)
    {
        if (canHurt)
        {
            base.hitPlayer(otherCollider);
        }
    }
	
	protected override void doDecision()
	{
		int ran = UnityEngine.Random.Range(0, 3);
		
		// Base delay is 30 to 39, 60 to 119 for level 4, and 10 to 19 for levels 2 and 3. A pause
		// (ran 0) always gets 10 to 19.
		decisionTimer = UnityEngine.Random.Range(30, 40);
        if (lvl == "4")
        {
            decisionTimer = UnityEngine.Random.Range(60, 120);
        }
		if (lvl == "2" || lvl == "3")
		{
			decisionTimer = UnityEngine.Random.Range(10, 20);
		}
		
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
	}

}
