/*
 * Harpy boss driven by a string state machine. onUpdate checks each frame whether the current move
 * has arrived. It then switches state and calls setDecision, and doDecision picks the next move: a
 * strafe to a side firing five aimed shots, a trip to the centre for a five-shot fan, or a run of
 * two to four dives. recoveryTimer, counted down each frame, gates both damage taken and contact
 * damage.
 */
using UnityEngine;

public class Boss6Behaviour : AbstractBossBehaviour
{
	public Transform shot;
	
	private int shotCount;
	private int shotTimer;
	private int moveTime;
	private int diveCount;
	private string savedState;
	private float shotSpeed;
	
	private float riseDelta;
	
	private int SHOT_TIME = 8;
	
	private float harpyActionPoint;
	
	/// <summary>
	/// speed is set before base.onStart and the other stats after it, so these values win over
	/// anything the base assigns.
	/// </summary>
	public override void onStart ()
    {		
		speed.y = 4.0f;
		speed.x = 5.0f;
        base.onStart ();
		life = 15;
		top = 3.0f;
		bottom = 1.6f;
		atkPower =8;
		pointValue = 1800;
		name = EnemyStatic.BOSS6;
		travelTime = 20;
	}
	
	/// <summary>
	/// Also clears the rise acceleration so it cannot carry into the next move.
	/// </summary>
	protected override void stop()
	{
		base.stop();
		riseDelta = 0.0f;
	}
	
	public override void onUpdate ()
    {    
		base.onUpdate();
		
		float playerX = Game.getPlayerPos().x;
		// Faces the player: scale -1 when the player is to the right.
		setScaleX (playerX > transform.position.x ? -1 : 1);	
		
		if(state == "dizzy" || state == "rise")
		{
			// While climbing, speed grows by riseDelta each frame; with 0.005 the climb is 0.1
			// faster after 20 frames.
			if(direction.y > 0)
			{
				speed.y += riseDelta;
			}
		}
		
		if(state == "new" && reachBottom())
		{
			direction.y = 0;
			setDecision(80);
			EffectsContainer.Instance.showHarpySmoke(-0.3f);
			SoundManager.PlaySound(SoundManager.GameAudio.boss1Crash);
			setState ("wait");
		}
		else if(state == "movecenter" && Mathf.Abs(transform.position.x - endX) < 0.05f && Mathf.Abs (transform.position.y - endY) < 0.05f && direction.x != 0)
		{
			stop();
			setDecision(50);
		}
		else if(state == "rise" && reachTop())
		{
			// Snaps over the player's x before diving straight down.
			setX(Game.getPlayerPos().x);
			play("dive");
			setState("dive");
			direction.y = -1;
			speed.y = 0.08f;
			SoundManager.PlaySound(SoundManager.GameAudio.harpyDive);
		}
		else if(state == "dive" && reachBottom())
		{
			diveCount--;
			direction.y = 0;
			speed.y = 0;
			riseDelta = 0;					
			EffectsContainer.Instance.showHarpySmoke(transform.position.x-0.3f);
			// The last dive ends in a dizzy spell; earlier ones climb again for another dive.
			if(diveCount == 0)
			{
				setState("dizzy");
				setDecision(100);
				play("dizzy");	
			}
			else
			{
				setState("rise");
				setDecision(10);	
				play("idle");
			}
		}		
		else if (state == "moveleft" && (reachLeftBottom() && direction.y <= 0 || reachLeftTop () && direction.y >= 0))
		{
			setDecision(50);
			stop();
		}
		else if (state == "moveright" && (reachRightBottom() && direction.y <= 0 || reachRightTop () && direction.y >= 0))
		{
			setDecision(50);
			stop();
		}
		else if(state == "dizzy" && reachTop ())
		{
			setState("wait");
			stop();
			doDecision();
		}
		
		if (state == "shot")
		{
			// Keeps the decision on hold for as long as the volley lasts.
			setDecision(-1);
			// shotTimer is reloaded to SHOT_TIME by doShot, so shots come 8 frames apart until
			// shotCount runs out.
			if(--shotTimer == 0 && shotCount > 0)
			{
				anim.Stop();
				anim.Play("shot");
				doShot(null, null);
			}
			if(shotCount == 0)
			{
				// Waits 50 when the boss is on the player's side of x = 0, else 25; an x of
				// exactly 0 takes the 25 branch.
				if((Game.getPlayerPos().x < 0 && transform.position.x < 0) || (Game.getPlayerPos().x > 0 && transform.position.x > 0))
					{
						setDecision(50);
					}
					else
					{
						setDecision(25);
					}
				setState("wait");
				anim.Play("idle");
			}
		}
		--recoveryTimer;
		
    }
	
	private void doFiveShots(tk2dSpriteAnimator arg1, tk2dSpriteAnimationClip arg2)
	{
		// shotSpeed 600 gives 6 units per axis scale in createShotTo.
		shotSpeed = 600;
		// Cleared first so the fan fires once per animation.
		anim.AnimationCompleted = null;
		// Angles 0, -45, -90, -135 and -180: a half-circle fan from right, through down, to left.
		for(int i = 0; i < 5; ++i)
		{
			createShotTo(i*-45,true);
		}
		
		setState ("wait");
		setDecision(50);		
		SoundManager.PlaySound(SoundManager.GameAudio.harpyShot);
	}
	/// <summary>
	/// Splits the angle into per-axis magnitudes (speed) and signs (direction). For angle -45 at
	/// shotSpeed 600: fSpeed 6, cos 0.707 and sin -0.707 give speed (4.24, 4.24) and direction (1,
	/// -1).
	/// </summary>
	private void createShotTo(float angle, bool saveangle)
	{
		Vector3 position = transform.position;
		// harpyActionPoint holds the facing captured when a strafe began, so the muzzle shifts to
		// the side the boss faces.
		position.x -= 0.63f * harpyActionPoint;
		position.y -= 0.5f;
		Transform shotT = Instantiate(shot, position, Quaternion.identity) as Transform;
		shotT.transform.parent = transform.parent;
		float fSpeed = shotSpeed/100;
		float fSpeedX = fSpeed * Mathf.Cos(angle*Mathf.Deg2Rad);
		float fSpeedY = fSpeed * Mathf.Sin (angle*Mathf.Deg2Rad);
		Boss6ShotBehaviour behaviour = shotT.gameObject.AddComponent<Boss6ShotBehaviour>();
		behaviour.saveangle = saveangle;
		behaviour.speed = new Vector2(Mathf.Abs(fSpeedX), Mathf.Abs(fSpeedY));
		behaviour.direction.x = fSpeedX > 0 ? 1 : fSpeedX < 0 ? -1 : 0;
		behaviour.direction.y = fSpeedY > 0 ? 1 : fSpeedY < 0 ? -1 : 0;
		shotT.rotation = Quaternion.Euler(new Vector3(0, 0, angle));	
		GameModel.GetInstance().questManager.resetBossHit(name, life);
		firstShot = true;
	}
	private void doShot(tk2dSpriteAnimator arg1, tk2dSpriteAnimationClip arg2)
	{
		// Each later shot is faster and further from vertical. First shot (shotCount 5): speed
		// 600, angle 260 on the right or 280 on the left. Last (shotCount 1): 660 at 200 or 340,
		// so the volley sweeps outward toward the centre.
		shotSpeed = 600 + (5-shotCount)*15;		
		if(transform.position.x > 0)
		{
			createShotTo(260 -(5-shotCount)*15, false);
		}
		else
		{
			createShotTo(280 +(5-shotCount)*15, false);
		}
		--shotCount;
		shotTimer = SHOT_TIME;
		SoundManager.PlaySound(SoundManager.GameAudio.harpyShot);
	}
	
	protected override void doDecision ()
	{
		// The first four branches continue a move already under way and return; only otherwise
		// does a new random move get picked.
		if(state == "dizzy")
		{
			play(idleAnim);
			// Climbs back to the top after the dizzy spell, accelerating by riseDelta.
			top = convertY(-80);
			direction.y = 1;
			riseDelta = 0.005f; 
			return;
		}
		else if(state == "movecenter")
		{
			anim.Play("shot");
			anim.AnimationCompleted = doFiveShots;
			setState("shotcenter");
			return;
		}
		else if(state == "moveleft" || state == "moveright" )
		{
			setState("shot");
			// Captures the facing for shot placement during the volley.
			harpyActionPoint = transform.localScale.x;
			return;
		}
		else if(state == "rise" && diveCount > 0)
		{
			direction.y = 1;
			riseDelta = 0.005f;	
			return;
		}
		
		// Random.Range with ints excludes the maximum, so rnd is 0 to 3.
		int rnd =Random.Range(0, 4);		
		anim.Play(idleAnim);
		if(rnd == 0)
		{
			setState("moveleft");
			left = -4;
			// Heads for y 1.78: from above, bottom is set to it; from below, top is.
			if(transform.position.y > 1.78f)
			{
				bottom = 1.78f;
				setDirection(left, bottom);
			}
			else 
			{
				top = 1.78f;
				setDirection(left, top);
			}
			// Set after setDirection so the horizontal sign is fixed whatever setDirection chose.
			direction.x = -1;
			shotCount = 5;
			shotTimer = SHOT_TIME;
		}
		else if(rnd == 1)
		{
			setState("moveright");
			right = 3.98f;
			if(transform.position.y > 1.78f)
			{
				bottom = 1.78f;
				setDirection(right, bottom);
			}
			else 
			{
				top = 1.78f;
				setDirection(right, top);
			}
			direction.x = 1;
			shotCount = 5;
			shotTimer = SHOT_TIME ;
		}
		else if(rnd == 2)
		{
			setState("movecenter");
			setDirection(0, 1.78f);
		}
		else if(rnd == 3)
		{
			speed.y = 0.1f;
			setState("rise");
			direction.y = 1;
			direction.x = 0;			
			top = convertY (-80);
			bottom =  0.66f;
			left = Game.left;
			right = Game.right;			
			// 2, 3 or 4 dives.
			diveCount = Random.Range(2, 5);
		}		
}
	
	protected override void hitPlayer (Collider2D otherCollider)
	{
		if(recoveryTimer < 0)
		{
			base.hitPlayer (otherCollider);
		}
	}
	
	protected override void onHitComplete (tk2dSpriteAnimator arg1, tk2dSpriteAnimationClip arg2)
    {
		play(idleAnim);
	}
	
	public override void getDamage (Transform weapon)
	{		
		// Ignored while recovering or mid-dive. A hit cancels any dive run or volley and grants 50
		// frames of recovery.
		if(recoveryTimer < 0 && state != "dive")
		{
			setDecision(20);
			recoveryTimer = 50;
			diveCount = 0;
			shotCount = 0;
			setState("wait");
			stop ();
			// life is decremented before the test, so the base death handling runs only once it
			// drops below zero.
			if(--life < 0)
			{		
				base.getDamage (weapon);
			}
			else
			{
				anim.Play (hitAnim);
				anim.AnimationCompleted = onHitComplete;
				SoundManager.PlaySound(SoundManager.GameAudio.enemyHurt);
			}
			GameModel.GetInstance().questManager.handleBossHit(name, life);
		}
	}
	
	public override void dissolve ()
	{
		base.dissolve ();		
		// Removes every harpy shot still in the scene along with the boss.
		Boss6ShotBehaviour[] shots = FindObjectsOfType<Boss6ShotBehaviour>();
		foreach(Boss6ShotBehaviour shot in shots)
		{
			Destroy(shot.gameObject);
		}
	}	
}
