/*
 * Teleporting boss that disappears in smoke, comes back at one of four corners, and fires
 * fireballs toward the side it faces. State runs new, then teleport, then hidden, then active,
 * then teleport again. hide() sets hidden when its smoke ends. onUpdate counts hiddenTimer down,
 * then calls doDecision to pick a corner and appear() to show smoke. showImp makes the boss
 * visible and collidable again in "teleport", which is where shots happen. Lower life means more
 * shots per visit and shorter gaps between them.
 */
using UnityEngine;
using System;

public class Boss2Behaviour : AbstractBossBehaviour
{
	public Transform shot;
	
	private int shotCount;
	private int shotTimer;
	private Transform smoke;
	private tk2dSpriteAnimator smokeAnim;
	private int hiddenTimer = -1;

	/// <summary>
	/// Deck of corner indices. pos walks through it, and the deck is reshuffled after all four are
	/// used, so each corner appears once per round.
	/// </summary>
	int[] intArray = {0, 1, 2, 3};
	private int pos;
	
	public override void onStart ()
	{
		base.onStart();

		pos = 0;
		life = 10;
		bottom = convertY (84);
		top = convertY (32);
		left = convertX (0);
		right = convertX (448);

		atkPower = 5;
		pointValue = 1200;

		smoke = transform.FindChild("smoke");
		smoke.renderer.enabled = false;

		smokeAnim = smoke.GetComponent<tk2dSpriteAnimator>();
		appear ();
		
		decisionTimer = 80;

        name = EnemyStatic.BOSS2;

        Shuffle();
    }
    
    
    /// <summary>
    /// Swaps each slot with a random slot from 0 to 3 (the int Range excludes its upper bound). The
    /// array stays a permutation of 0 to 3.
    /// </summary>
    public void Shuffle() {
        for (int i = 0; i < intArray.Length; i++) {
            int tmp = intArray[i];
            int r = UnityEngine.Random.Range(0, intArray.Length);
            intArray[i] = intArray[r];
            intArray[r] = tmp;
        }
    }
	

	/// <summary>
	/// Runs when the appear smoke ends. It resumes the animation paused in hide and restores the
	/// renderer and collider.
	/// </summary>
	private void showImp (tk2dSpriteAnimator arg1, tk2dSpriteAnimationClip arg2)
	{
		anim.Resume();
		transform.renderer.enabled = true;
		
		smoke.renderer.enabled = false;
		state = "teleport";

        collider2D.enabled = true;
	}
	
	private void appear ()
	{
		if (alive)
		{
			transform.renderer.enabled = false;

			smoke.renderer.enabled = true;
			smokeAnim.Play();

			smokeAnim.AnimationCompleted = showImp;
            
            SoundManager.PlaySound(SoundManager.GameAudio.boss1Crash);
        }
    }
	

	private void onHideComplete (tk2dSpriteAnimator arg1, tk2dSpriteAnimationClip arg2)
	{
		state = "hidden";
        smoke.renderer.enabled = false;
    }
	
	/// <summary>
	/// The collider goes off as the boss vanishes. State only becomes "hidden" when the smoke clip
	/// finishes, through onHideComplete.
	/// </summary>
	private void hide ()
	{
		transform.renderer.enabled = false;
		anim.Pause();

        collider2D.enabled = false;
        
        smoke.renderer.enabled = true;
		smokeAnim.Play();
		
		smokeAnim.AnimationCompleted = onHideComplete;
	}

    
    public override void onUpdate ()
	{
		if (alive)
		{
			base.onUpdate();

			if (state == "hidden")
			{
				// Pre-decrement with an equality test: the value 30 set by doDecision gives 30
				// hidden updates before the boss reappears.
				if (--hiddenTimer == 0)
				{
					state = "active";
					doDecision();

					appear();
				}
			}
		
			if (state == "teleport")
			{
				shotTimer--;
				
				// While the boss is invisible, shotTimer is held at 0 instead of running negative,
				// so shots still left keep meeting the firing test below.
				if (!transform.renderer.enabled && shotTimer < 0)
				{
					shotTimer = 0;
				}
         
            	// Fires only when shotTimer is exactly 0. doShot reloads it to 60 for the next
            	// shot. After the last shot it runs negative, and the shotCount test stops any
            	// further firing.
            	if (shotTimer == 0 && shotCount > 0)
            	{
					anim.Play ("shot");
					anim.AnimationCompleted = doShot;
            	}
			}
			
			recoveryTimer --;
		}
	}
	
	private void doShot (tk2dSpriteAnimator arg1, tk2dSpriteAnimationClip arg2)
	{
		
		if (alive)
		{
			anim.Play(idleAnim);
			--shotCount;
			
			Vector3 _pos = transform.position;
	   		// Spawns the fireball 0.64 units in front of the boss, on the side it faces.
	   		_pos.x += 0.64f * transform.localScale.x;
	
	        Transform newShot = (Transform)Instantiate(shot, _pos, Quaternion.identity);
			
			FireballShotBehaviour fireball = newShot.gameObject.AddComponent<FireballShotBehaviour>();
			fireball.direction.x = transform.localScale.x;
			// From a top corner (within 0.1 of top) the fireball also travels with y direction -1;
			// from a bottom corner it stays level.
			fireball.direction.y = Mathf.Abs (transform.position.y - top) < 0.1f ? -1 : 0;
			
			Vector3 scale = newShot.localScale;
			scale.x = transform.localScale.x;
			newShot.localScale = scale;

			if (shotCount > 0)
			{
				shotTimer = 60;
			}

			firstShot = true;

			SoundManager.PlaySound(SoundManager.GameAudio.impShot);
			GameModel.GetInstance().questManager.resetBossHit(name, life);
		}
	}
	
	protected override void doDecision()
	{
		if (state == "new")
		{
			state = "teleport";
			decisionTimer = 60;
		}
		else if (state == "teleport")
		{
			hiddenTimer = 30;
			hide();
		}
		else if (state == "active")
		{
            int ran = intArray[pos];
			
			pos ++;
			if(pos == 4)
			{
				pos = 0;
				Shuffle();
			}
			
			if(ran == 0)
			{
				setXY (left, top);
				setScaleX (1);
			}
			else if (ran == 1)
			{
				setXY (right, top);
				setScaleX (-1);
			}
			else if (ran == 2)
			{
				setXY (left, bottom);
				setScaleX (1);
			}
			else if (ran == 3)
			{
				setXY(right, bottom);
				setScaleX(-1);
			}
			
			// For example, life 5 gives 2 shots and a stay of 375 to 454 updates before the next
			// teleport.
			if (life > 6)
			{
				shotCount = 1;
				decisionTimer = UnityEngine.Random.Range(350, 430);
			}
			else if (life > 3)
			{
				shotCount = 2;
				decisionTimer = UnityEngine.Random.Range(375, 455);
			}
			else
			{
				shotCount = 3;
				decisionTimer = UnityEngine.Random.Range(515, 595);
			}
			
			setShotTimer();
		}
	}
	
	private void setShotTimer()
	{
		// Delay before the first shot of a visit. It is also reapplied after each hit using the
		// new life.
		if (life > 6)
		{
			shotTimer = 40;
		}	
		else if (life > 3)
		{
			shotTimer = 30;
		}
		else 
		{
			shotTimer = 20;
		}
	}
	
	protected override void onHitComplete(tk2dSpriteAnimator arg1, tk2dSpriteAnimationClip arg2)
	{
		if (alive)
		{
			hiddenTimer = 70;
			state = "teleport";
			anim.Play(idleAnim);
	
			// State was just set to "teleport", so this call sets hiddenTimer to 30 and starts
			// hide() at once. Zeroing shotCount and setting shotTimer to -1 cancels any shots
			// still pending.
			doDecision();
			shotCount = 0;
			shotTimer = -1;
		}
	}
	
	public override void getDamage(Transform weapon)
	{
		// Only a visible boss can be hit. The collider stays off until showImp turns it back on,
		// and recoveryTimer (counted down in onUpdate) blocks hits for 50 updates.
		if (recoveryTimer < 0 && transform.renderer.enabled)
		{
            collider2D.enabled = false;
            recoveryTimer = 50;
			
			base.getDamage(weapon);
			
			setShotTimer();
			GameModel.GetInstance().questManager.handleBossHit(name, life);
		}
	}
	
	public override void dissolve ()
	{
		base.dissolve();
		
		// Every FireballShotBehaviour in the scene is destroyed, so no shots outlive the boss.
		FireballShotBehaviour[] _shots = FindObjectsOfType<FireballShotBehaviour>();
		foreach(FireballShotBehaviour _shot in _shots)
		{
			Destroy(_shot.gameObject);
		}
	}
}
