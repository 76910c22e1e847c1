/*
 * Charging boss that lands on the floor, winds up facing away from the side of x=0 it stands on,
 * dashes across until it reaches a limit, and then stands dizzy. It only takes damage while dizzy.
 * The landing and the wall impact each call doDecision. doDecision moves state from new, dizzy or
 * hit to preattack, then to run, then to dizzy, and sets decisionTimer for the base class. Each
 * hit lowers life, which speeds up the next dash.
 */
using UnityEngine;

public class Boss1Behaviour : AbstractBossBehaviour
{
	private Transform smoke1;
	private Transform smoke2;
	
	public override void onStart ()
	{
		base.onStart();
		
		life = 5;
		bottom = 0.64f;
		
		smoke1 = transform.FindChild("smoke1");
		smoke2 = transform.FindChild("smoke2");
		
		smoke1.renderer.enabled = false;
		smoke2.renderer.enabled = false;

		atkPower = 5;
		pointValue = 1000;

		name = EnemyStatic.BOSS1;

		// Bounds extents are half-sizes, so this pulls each run limit in by a quarter of the
		// sprite's width.
		left += anim.Sprite.GetBounds().extents.x / 2;
		right -= anim.Sprite.GetBounds().extents.x / 2;

		setScaleX(-1);
		// Dash speed rises as life falls. With 5 life it is 7/50 = 0.14; after a hit leaves 4 it
		// becomes 8/50 = 0.16.
		speed.x = (12f - life) / 50;
	}
	

	private void hideSmoke (tk2dSpriteAnimator arg1, tk2dSpriteAnimationClip arg2)
	{
		smoke1.renderer.enabled = false;
		smoke2.renderer.enabled = false;
	}

	public override void onUpdate ()
	{
		base.onUpdate();
		startTime ++;

		// Testing direction.y != 0 makes the landing smoke, sound and decision happen once per
		// descent, because direction.y is zeroed here.
		if (transform.position.y <= bottom && direction.y != 0)
		{
			direction.y = 0;

			smoke1.renderer.enabled = true;
			smoke2.renderer.enabled = true;
			smoke1.gameObject.GetComponent<tk2dSpriteAnimator>().Play();
			smoke2.gameObject.GetComponent<tk2dSpriteAnimator>().Play();
			smoke2.gameObject.GetComponent<tk2dSpriteAnimator>().AnimationCompleted = hideSmoke;
			doDecision();

			SoundManager.PlaySound(SoundManager.GameAudio.boss1Crash);
            
		}
		else if (state == "run")
		{
			// The dash ends only at the limit it is heading toward, so a boss moving away from a
			// wall is not stopped by it.
			if ((transform.position.x >= right && direction.x > 0) || (transform.position.x <= left && direction.x < 0))
			{
				direction.x = 0;
				doDecision();
				
				SoundManager.PlaySound(SoundManager.GameAudio.boss1Crash);
			}
		}
        
    }
    

	

	protected override void doDecision()
	{
		// A boss right of x=0 gets -1, so it faces and runs toward the other side of the arena.
		int x = transform.position.x > 0 ? -1 : 1;


        if (state == "new" || state == "dizzy" || state == "hit")
		{
			anim.Play("windup");
			
			setScaleX(x);
			
			state = "preattack";
			decisionTimer = UnityEngine.Random.Range(160, 240);
		}
		else if (state == "preattack")
		{
			anim.Play("run");

			

			if (x > 0)
			{
				direction.x = 1;
			}
			else
			{
				direction.x = -1;
			}
			
			setState("run");
			
			SoundManager.PlaySound(SoundManager.GameAudio.boss1Dash);
        }
		else if (state == "run")
		{
            setState("dizzy");

			anim.Play("dizzy");
			decisionTimer = UnityEngine.Random.Range(300, 350);		
		}
		
	}
	
	public override void getDamage(Transform weapon)
	{
		// Hits are ignored unless the boss is dizzy. Setting "hit" makes the next decision start a
		// new windup at the faster speed.
		if (state == "dizzy")
		{
			base.getDamage(weapon);

			state = "hit";
			decisionTimer = 120;
			
			speed.x = (12f - life) / 50;
		}
	}
}
