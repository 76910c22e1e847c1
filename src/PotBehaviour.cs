/*
 * Enemy that descends to a floor line and then wanders in short random steps within a new vertical
 * band. Now and then it stops and drops an acid shot straight down. After its last shot it rises
 * in "goup" state and removes itself once it reaches top, reporting the removal to EnemyManager.
 * It carries 1 to 2 shots, or 2 to 3 after level 50.
 */
using UnityEngine;
using System;

public class PotBehaviour : EnemyBehaviour
{
    public Transform shot;
    private int shotCount;


    public override void onStart ()
    {
        base.onStart();

        
        // The int Range excludes its upper bound, so this gives 1 or 2.
        shotCount = UnityEngine.Random.Range(1, 3);

        if (Game.level > 50)
        {
            shotCount = UnityEngine.Random.Range(2, 4);
        }

        bottom = convertY (22);

        //set stat
        pointValue = 20;
        atkPower = 8;
        dropRateChance = 5;
        dropRatePool = 20;		
    }

	
	public override void onUpdate ()
	{
		if (alive)
		{
			base.onUpdate();
			
			if (state == "goup")
			{
	            if (transform.position.y >= top)
	            {
	                // Leaving through the top lowers the enemy count and calls die directly,
	                // without any damage.
	                EnemyManager.Instance.decreaseEnemy();
					die(null, null);
	            }	
			}
		

			// The first arrival at the floor stops the descent and replaces the movement band with
			// convertY(6) to convertY(50).
			if (reachBottom() && state == "new")
			{
                state = "up";
                direction.y = 0;
                decisionTimer = 100;
                top = convertY (6);
                bottom = convertY (50);
            }
		}
	}


	private void doShot()
	{
		anim.Play("attack");
		state = "shot";
		--shotCount;

		anim.AnimationCompleted = onAttackComplete;

        direction.x = 0;
        direction.y = 0;
        // The pot stands still while the attack clip plays, and decisionTimer 100 delays its next
        // move.
        decisionTimer = 100;
	}

	private void onAttackComplete(tk2dSpriteAnimator arg1, tk2dSpriteAnimationClip arg2)
	{
		
		Vector3 pos = transform.position;
   		pos.y -= 0.1f;

        Transform acid = (Transform)Instantiate(shot, pos, Quaternion.identity);

        AcidShotBehaviour acidShot = acid.gameObject.AddComponent<AcidShotBehaviour>();
        acidShot.direction.x = 0;
        acidShot.direction.y = -1;

        anim.Play("idle");

        // After the last shot, top is set to 3 so the goup exit check uses that height.
        if (shotCount == 0)
        {
            state = "goup";
            top = 3;
            direction.x = 0;
            direction.y = 1;
        }

		firstShot = true;
	}
	
	protected override void doDecision()
	{
        if (state != "goup")
        {
            // Six outcomes: 0 shoots, 1 and 2 move vertically, 3 moves in +x, and 4 and 5 move in
            // -x. Steps in -x are therefore twice as likely as steps in +x.
            int ran = UnityEngine.Random.Range(0, 6);

            direction.x = 0;
            if (ran == 0)
            {
                direction.x = 0;
                direction.y = 0;

                doShot();
            }
            else if (ran == 1)
            {
                direction.x = 0;
                direction.y = 1;
            }
            else if (ran == 2)
            {
                direction.x = 0;
                direction.y = -1;
            }
            else if (ran == 3)
            {
                direction.x = 1;
                direction.y = 0;
            }
            else 
            {

                direction.x = -1;
                direction.y = 0;
            }

            // The shot branch keeps the decisionTimer of 100 set by doShot.
            if (ran != 0)
            {
                decisionTimer = UnityEngine.Random.Range(20, 30);
            }
        }
	}

}
