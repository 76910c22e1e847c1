/*
 * A reusable sparkle that plays a small or large clip, drifts along a set direction and hides when
 * the clip ends. Callers pick randomMove, randomSpurt or initArrow, each of which sets speed and
 * then calls init.
 */
using UnityEngine;

public class SparkleBehaviour : AbstractMoveEntity
{
    private bool fromArrow;

	public SparkleBehaviour ()
	{
	}

	public override void onStart()
	{
		base.onStart();

		left = -10;
		right = 10;
	    // Multiplying back undoes the base division, leaving speed unchanged here.
	    speed.x *= 50;
	    speed.y *= 50;
	}

	void init() 
	{		
        PlayerManager playerManager = PlayerManager.Instance;
        string clip = "sparkle_small";
        // Sparkles from arrows stay small; others turn large once slayin exceeds 99.
        if (playerManager.slayin > 99 && !this.fromArrow)
        {
		    clip = "sparkle_large";
        }
        
		this.GetComponent<tk2dSpriteAnimator>().PlayFromFrame(clip, 0);
		this.GetComponent<tk2dSpriteAnimator>().AnimationCompleted = this.onComplete;
		renderer.enabled = true;

	    // E.g. a random speed of 2 becomes 0.04 per update.
	    speed.x /= 50;
	    speed.y /= 50;
	}
	
    void onComplete(tk2dSpriteAnimator arg1, tk2dSpriteAnimationClip arg2)
    {
        this.GetComponent<tk2dSpriteAnimator>().AnimationCompleted = null;
        renderer.enabled = false;
	}

	public override void onUpdate()
	{
		base.onUpdate();
	}

    public void initArrow() 
    {   
        this.fromArrow = true;
        this.speed = new Vector2(0, 0.1f);
        this.init();
    }
    public void randomMove()
	{
		// Sparkles fly opposite the player's horizontal direction.
		this.direction.x = Game.playerControl().direction.x * -1;
		this.direction.y = Random.Range(-1.0f, 1.0f);
		this.speed = new Vector2(Random.Range(0.1f, 2.0f), Random.Range(0.1f, 2.0f));
        this.fromArrow = false;
		this.init();
	}
	
	public void randomSpurt()
	{
		this.direction.x = Random.Range(-1.0f, 1.0f);
		this.direction.y = Random.Range(-1.0f, 1.0f);
		this.speed = new Vector2(Random.Range(0.1f, 2.0f), Random.Range(0.1f, 2.0f));
        this.fromArrow = false;
		this.init();
	}
	
}
