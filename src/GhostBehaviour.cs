/*
 * A ghost that plays a 50-update spawn clip, then flies toward the screen centre on a sine wave
 * around its spawn height, turning back at its side bounds. On the third turn it disappears
 * uncounted and reports a dodge to the quest manager. It has no timed decisions; its direction is
 * chosen once, when spawning completes.
 */
using UnityEngine;

public class GhostBehaviour : EnemyBehaviour
{

	private int bounceTime = 3;
	private int angleDelta;

	private float angle;
	private float radius;
	private float startY;
	private int spawnTimer = -1;

	public override void onStart()
	{
		speed.x = 1.5f;

		base.onStart();
		pointValue = 25;
		atkPower = 10;
        dropRateChance = 3;
        dropRatePool = 20;

		SoundManager.PlaySound(SoundManager.GameAudio.ghostAppear);
		direction.y = 0;

		angleDelta = 4;
		angle = 0;
		radius = 0.64f;
	}

    protected override void tickDecisionTimer()
    {

    }
    
	public override void onUpdate(){
		base.onUpdate();
		
		if (state == "new")
		{
			anim.Play("spawn");
			state = "spawn";
			startY = transform.position.y;
			spawnTimer = 50;
		}
		else if (state == "spawn")
		{
			if ((spawnTimer -= 1) == 0)
			{
				onSpawnComplete(null, null);
			}
		}
		
		if (direction.x != 0 && !frozen)
		{
			// At 4 degrees per update with radius 0.64, one full wave takes 90 updates; wrapping
			// at 720 keeps angle bounded.
			angle += angleDelta;
			
			setY(startY + Mathf.Sin(angle * Mathf.Deg2Rad) * radius);
			
			if (angle > 720) {
				angle -= 720;
			}
		}

		if (transform.position.x >= right || transform.position.x <= left)
		{
			direction.x *= -1;
			flip();
			bounceTime -= 1;

			// After the second turn both bounds are scaled by 1.5 (a right bound of 4 becomes 6),
			// so the last pass goes further before the third turn ends it.
			if (bounceTime == 1)
			{
				right*= 1.5f;
				left *= 1.5f;
			}

			if (bounceTime == 0)
			{
				GameModel.GetInstance().questManager.handleDodgeQuest(this);
				EnemyManager.Instance.decreaseEnemy();
				die(null, null);
			}
		}
	}

	private void onSpawnComplete(tk2dSpriteAnimator arg1, tk2dSpriteAnimationClip arg2)
	{
		anim.Play("idle");
		doDecision();
		state = string.Empty;
	}

	protected override void doDecision()
	{
		float pos = transform.position.x;
		if (pos > 0)
		{
			direction.x = -1;
		}
		else
		{
			direction.x = 1;
		}
		Vector3 scale = transform.localScale;
		scale.x = direction.x;
		transform.localScale = scale;
	}
} // GhostBehaviour
