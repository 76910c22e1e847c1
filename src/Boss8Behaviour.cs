/*
 * Dragon head riding on its body, the parent transform. doDecision picks a low shot, high shot or
 * fire rain, and shotTimer starts that attack's animation, whose completion spawns the
 * projectiles. Each hit sets roarAffectedTimer: when it falls to 65 the dragon roars, then for 64
 * frames it pushes the player and the player's projectiles left. At 0 it resumes deciding, and
 * damage is accepted only once the timer is negative.
 */
using UnityEngine;

public class Boss8Behaviour : AbstractBossBehaviour
{
	private int firerainTimer = -1;	
	private int roarAffectedTimer = -1;
	private int shotTimer = -1;

	private tk2dSpriteAnimator bodyAnim;
	private Transform body;
	public Transform shot;

	private float savedSpeed;
	private int hitCount;
		
	public override void onStart ()
    {               
        base.onStart();
		life = 15;
		
		body = transform.parent;
		bodyAnim = body.gameObject.GetComponent<tk2dSpriteAnimator>();
		atkPower = 8;
		pointValue = 2500;
		name = EnemyStatic.BOSS8;	
		// Starts at 64, so the opening roar sequence skips the roar itself and goes straight to
		// pushing.
		roarAffectedTimer = 64;		
		setLocalY(-0.64f);
    }
	
	public override void onUpdate ()
    {
		base.onUpdate();
		
		// Fires the attack for the current state when the countdown hits exactly zero.
		if(--shotTimer == 0)
		{
			if(state == "firelow") 
			{
				firelow();		
			}
			if(state == "firehigh") 
			{
				firehigh();
			}
			if(state == "firerain") 
			{
				firerain();
			}
			
		}
		if(state == "firerain")
		{
			if(--firerainTimer == 0)
			{
				doFirerain();				
			}
		}
		
		--roarAffectedTimer;
		if(roarAffectedTimer == 65)
		{			
			state = "hit";
			anim.Play("roar");
			SoundManager.PlaySound(SoundManager.GameAudio.dragonRoar);
		}
		else if(roarAffectedTimer < 65 && roarAffectedTimer > 0)
		{
			// Pushes the player 0.1 left per frame, plus the current character's shuriken or
			// arrows.
			Game.playerControl().setX(Game.getPlayerPos().x - 0.1f);
			if(Game.player == "ninja")
			{
				ShuricenShotBehaviour[]  arr = FindObjectsOfType<ShuricenShotBehaviour>();
				foreach(ShuricenShotBehaviour beh in arr)
				{
					beh.setX(beh.transform.position.x - 0.1f);
				}
			}
			else if(Game.player == "archer")
			{
				ArrowShotBehaviour[]  arr = FindObjectsOfType<ArrowShotBehaviour>();
				foreach(ArrowShotBehaviour beh in arr)
				{
					beh.setX(beh.transform.position.x - 0.1f);
				}
			}			
		}
		else if(roarAffectedTimer == 0)
		{
			state = "";
			doDecision();
		}
    }
	
	public void init()
	{
		EffectsContainer.Instance.showHarpySmoke(3.84f);
	}
	
	private void doShot(tk2dSpriteAnimator arg1, tk2dSpriteAnimationClip arg2)
	{
		SoundManager.PlaySound(SoundManager.GameAudio.flameShot);
		anim.Play(idleAnim);
		Vector3 position = transform.position;
		position.x += 0.16f;
		// Low fireballs fly at y 0.32, others at 1, moving left at speed 4.
		position.y = state == "firelow" ? 0.32f : 1;
		position.z = 1;
		Transform shotT = Instantiate(shot, position, Quaternion.identity) as Transform;
		shotT.parent = transform.parent;
		DragonFireballBehaviour behaviour = shotT.gameObject.AddComponent<DragonFireballBehaviour>();
		behaviour.direction.x = -1;
		behaviour.direction.y = 0;
		behaviour.speed = new Vector2(4, 0);
		setDecision(15);
	}
	
	private void setBodyY(float y)
	{
		Vector3 position = body.position;
		position.y = y;
		body.position = position;
	}
	
	private void firelow()
	{
		anim.Play("shoot");
		anim.AnimationCompleted = doShot;
		hitCount = 0;
	}
	private void firehigh()
	{
		anim.Play("shoot");
		anim.AnimationCompleted = doShot;
		hitCount = 0;
	}
	
	private void doFirerain()
	{
		SoundManager.PlaySound(SoundManager.GameAudio.flameShot);
		
		// Picks one of five lanes to leave empty, lights it up, and drops fire in the other four
		// from y 7 at speed 3. Lane x is left + 1.28*i + 0.32, so lane 2 lies at left + 2.88.
		int blank = Random.Range (0, 5);
		EffectsContainer.Instance.showDragonLight(blank);
		for(int i = 0; i < 5; ++i)
		{
			if(i != blank)
			{
				Vector3 position = new Vector3(left + 1.28f*i + 0.32f, 7);
				Transform shotT = Instantiate(shot, position, Quaternion.identity) as Transform;
				shotT.parent = transform.parent;
				
				DragonFirerainBehaviour behaviour = shotT.gameObject.AddComponent<DragonFirerainBehaviour>();
				behaviour.direction.x = 0;
				behaviour.direction.y = -1;
				behaviour.speed = new Vector2(0, 3);
			}
		}
		anim.Play(idleAnim);
		// hitCount counts hits since the last attack started; getDamage reports to the quest
		// manager on the second.
		hitCount = 0;
		setDecision(75);
	}
	
	private void fireRainComplete(tk2dSpriteAnimator arg1, tk2dSpriteAnimationClip arg2)
	{
		// The rain lands 8 frames after its animation ends.
		firerainTimer = 8;
	}
	
	private void firerain()
	{
		anim.Play("firerain");
		anim.AnimationCompleted = fireRainComplete;		
	}
	
	protected void setLocalY(float y)
	{
		Vector3 position = transform.localPosition;
		position.y = y;
		transform.localPosition = position;
	}
	
	protected override void doDecision ()
    {
        if(state != "hit")
		{
			// The head's local y and the body animation switch to the chosen attack. Switching
			// attacks waits 32 frames; repeating the same one fires next frame.
			int rnd = Random.Range(0, 3);
			if(rnd == 0)
			{
				setLocalY(-0.64f);
				anim.Play(idleAnim);
				bodyAnim.Play("body_low");
				if(state != "firelow")
				{
					shotTimer = 32;
				}
				else
				{
					shotTimer = 1;
				}
				setState("firelow");
			}
			else if(rnd == 1)
			{
				setLocalY(0);
				anim.Play(idleAnim);
				bodyAnim.Play("body_high");
				if(state != "firehigh")
				{
					shotTimer = 32;
				}
				else
				{
					shotTimer = 1;
				}
				setState("firehigh");
			}
			else if(rnd == 2)
			{
				if(state != "firerain")
				{
					shotTimer = 32;
				}
				else
				{
					shotTimer = 1;
				}
				setLocalY(0.6f);
				anim.Play(idleAnim);
				bodyAnim.Play("body_firerain");
				setState("firerain");
			}
		}
	}
	
	public override void getDamage (Transform weapon)
	{
		// Hits count only once the roar sequence has finished and the timer has gone negative.
		if(roarAffectedTimer < 0)
		{
			base.getDamage (weapon);
			if(++hitCount == 2)
				GameModel.GetInstance().questManager.handleBossHit(name, life);
			if(life <= 0 && Game.isBossRush)
			{
				PlayerManager.Instance.stopTimer();
			}
			// 90 means 25 frames before the roar, then 64 frames of push.
			roarAffectedTimer = 90;
			setDecision(-1);			
		}
	}
	
	public override void die (tk2dSpriteAnimator arg1, tk2dSpriteAnimationClip arg2)
	{
		base.die (arg1, arg2);
	}
		
	private void destroyBody(tk2dSpriteAnimator arg1, tk2dSpriteAnimationClip arg2)
	{
		// arg1 is the body's animator, so its object, the head's parent, is destroyed.
		Destroy(arg1.gameObject);
		if(Game.isBossRush)
		{
			GameModel.GetInstance().achievement.complete("ACHIEVEMENT_ID_BOSS_RUSH_DRAGON");
		}
		else
		{
			GameModel.GetInstance().achievement.complete("ACHIEVEMENT_ID_DRAGON");
		}
	}
	
	public override void dissolve ()
	{
		base.dissolve ();
		// Head and body settle at y 1.2 for the death animation; all fireballs and rain are
		// removed.
		setY(1.2f);
		setBodyY(1.2f);
		bodyAnim.Play("die_body");
		bodyAnim.AnimationCompleted = destroyBody;
		DragonFireballBehaviour[] shots = FindObjectsOfType<DragonFireballBehaviour>();
		foreach(DragonFireballBehaviour shot in shots)
		{
			Destroy(shot.gameObject);
		}
		DragonFirerainBehaviour[] shots2 = FindObjectsOfType<DragonFirerainBehaviour>();
		foreach(DragonFirerainBehaviour shot in shots2)
		{
			Destroy(shot.gameObject);
		}
	}	
}
