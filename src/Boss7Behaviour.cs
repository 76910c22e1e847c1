/*
 * Rider half of a two-part boss, kept inactive until the steed's death animation activates it and
 * calls init. It picks between a widening elliptical orbit with three aimed ball shots and a swoop
 * to a random point with one shot. At life 7 or 2 it flies back to the steed and hides itself,
 * making the steed rise again.
 */
using UnityEngine;

public class Boss7Behaviour : AbstractBossBehaviour
{
	public Transform shot;
	
	private int shotCount;
	private int shotTimer;
	
	private float radius;
	private int circleAngle;
	
	private float startX;
	private float startY;
	
	public override void onStart ()
    {
        base.onStart();
		life = 12;
		name = EnemyStatic.BOSS7;
		atkPower = 8;
		pointValue = 2000;
		
		// Speeds are scaled up by 50 and the side limits widened by 1 after the base setup.
		speed.x *= 50f;
		speed.y *= 50f;
		right += 1;
		left -= 1;
    }
	
	/// <summary>
	/// Called by the steed when the rider takes over: moves to (0, 1.12) in "movecenter" with 50
	/// frames of recovery.
	/// </summary>
	public void init()
	{
		travelTime = 10;
		recoveryTimer = 50;
		setDirection(0, 1.12f);
		state = "movecenter";
		setDecision(20);
	}
	
	public override void onUpdate ()
    {        			
		base.onUpdate();
		setScaleX(getPlayerDirectionX());
		recoveryTimer--;
		
		if(state == "movecenter"
			&& Mathf.Abs(transform.position.x - endX) < 0.05f && Mathf.Abs (transform.position.y - endY) < 0.05f && direction.x != 0)
		{
			stop ();			
		}
		else if(state == "movetocircle")
		{
			// Ellipse around the start point: horizontal radius 4*radius/50, vertical radius/50.
			// radius grows 0.25 per frame to 48, after 192 frames, giving 3.84 by 0.96.
			setX(startX + 4*Mathf.Cos(circleAngle*Mathf.Deg2Rad)*radius/50f);
			setY(Mathf.Sin(circleAngle*Mathf.Deg2Rad)*radius/50f + startY);
			// 2 degrees per frame, wrapping to 0 once past 360.
			circleAngle+=2;
			if(radius < 48)
			{
				radius+=0.25f;
			}
			if(circleAngle > 360)
			{
				circleAngle = 0;
			}
		}
		else if(state == "scythe" 
			&& Mathf.Abs(transform.position.x - endX) < 0.05f && Mathf.Abs (transform.position.y - endY) < 0.05f && direction.x != 0)
		{
			// Deciding at once makes the swoop's single shot fire on arrival.
			stop();
			doDecision();
		}
		else if(state == "merge"
			&& Mathf.Abs(transform.position.x - endX) < 0.05f && Mathf.Abs (transform.position.y - endY) < 0.05f && direction.x != 0)
		{
			// Reached the steed: hand control back to it.
			hideRider();
		}
		
    }
	
	private void doShot(tk2dSpriteAnimator arg1, tk2dSpriteAnimationClip arg2)
	{
		play(idleAnim);
		Vector3 playerPos = Game.getPlayerPos();
		Transform shotT = Instantiate(shot, transform.position, Quaternion.identity) as Transform;			
		Boss7BallShotBehaviour behaviour = shotT.gameObject.AddComponent<Boss7BallShotBehaviour>();
		behaviour.direction.x = getPlayerDirectionX();
		behaviour.direction.y = getPlayerDirectionY();
		// Each axis speed is half the gap to the player: a gap of (2, 1) gives speed (1, 0.5).
		float dist = 100f;
		float speedX = Mathf.Abs(transform.position.x - playerPos.x)/dist * 50f;
		float speedY = Mathf.Abs(transform.position.y - playerPos.y)/dist * 50f;
		behaviour.speed = new Vector2(speedX, speedY);
		setDecision(60);
		shotCount--;
		
		SoundManager.PlaySound(SoundManager.GameAudio.impShot);
	}
	
	protected override void doDecision ()
	{
		// Shots remain: play the attack and fire on its completion. Otherwise clear state so a
		// fresh move is picked below.
		if(state == "movetocircle" || state == "scythe")
		{
			if(shotCount > 0)
			{
				play("attack");
				anim.AnimationCompleted = doShot;
				return;
			}
			else
			{
				state = "";
			}
		}
		
		if(state == "movecenter" || state == "")
		{
			int rnd = Random.Range(0, 2);
			if(rnd == 0) //circle
			{
				// From a cleared state the orbit first returns to centre; only from "movecenter"
				// does it start, with 3 shots.
				if(state == "")
				{
					travelTime = 10;
					setDirection(convertX(208), convertY(40));					
					setState("movecenter");
					setDecision(11);
				}
				else
				{
					setState("movetocircle");
					shotCount = 3;
					radius = 0;
					circleAngle = 90;
					setDecision(60);
					startX = transform.position.x;
					startY = transform.position.y;
				}
			}
			else if(rnd == 1)
			{
				travelTime = 20;
				// Random target from convertX(32..431) and convertY(32..95), since the int maximum
				// is excluded.
				setDirection(convertX(Random.Range(32, 432)), convertY(Random.Range(32, 96)));
				setState("scythe");
				shotCount = 1;
			}
		}		
	}
	
	protected override void onHitComplete (tk2dSpriteAnimator arg1, tk2dSpriteAnimationClip arg2)
    {		
		base.onHitComplete (arg1, arg2);
		// At these life values the rider flies to the steed's position to merge instead of picking
		// another move.
		if(life == 7 || life == 2)
		{
			Boss7SteedBehaviour steed = FindObjectOfType(typeof(Boss7SteedBehaviour)) as Boss7SteedBehaviour;
			travelTime = 10;
			setDirection(steed.transform.position.x, steed.transform.position.y);
			setState("merge");
		}
		else
		{
			setState("");		
			doDecision();
		}
	}
	
	private void hideRider()
	{
		Boss7SteedBehaviour steed = FindObjectOfType(typeof(Boss7SteedBehaviour)) as Boss7SteedBehaviour;
		steed.rise();
		gameObject.SetActive(false);
	}
	
	public override void getDamage (Transform weapon)
	{
		if(recoveryTimer < 0)
		{
			recoveryTimer = 50;
			setDecision(-1);
			stop();
			base.getDamage (weapon);
		}
	}
	
	public override void dissolve ()
	{
		base.dissolve ();
		// Takes the steed and all ball and fire shots down with the rider.
		Boss7SteedBehaviour steed = FindObjectOfType(typeof(Boss7SteedBehaviour)) as Boss7SteedBehaviour;
		if(steed != null)
		{
			steed.dissolve();
		}
		
		Boss7BallShotBehaviour[] shots = FindObjectsOfType<Boss7BallShotBehaviour>();
		foreach(Boss7BallShotBehaviour shot in shots)
		{
			Destroy(shot.gameObject);
		}
		Boss7FireShotBehaviour[] shots2 = FindObjectsOfType<Boss7FireShotBehaviour>();
		foreach(Boss7FireShotBehaviour shot in shots2)
		{
			Destroy(shot.gameObject);
		}
	}	
	
	/// <summary>
	/// Empty, so touching the rider does not hurt the player.
	/// </summary>
	protected override void hitPlayer (Collider2D otherCollider)
	{
	}
}
