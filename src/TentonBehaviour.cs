/*
 * Falling hazard that shows a warning animation, then accelerates downward. When it reaches bottom
 * it destroys itself through getDamage(null). Only a null weapon passes getDamage, so player hits
 * do nothing. It cannot be frozen and gives no points. If it never hit the player, its death
 * reports a dodge.
 */
using UnityEngine;

public class TentonBehaviour : EnemyBehaviour
{
	private Transform warning;
	private tk2dSpriteAnimator warnAnim;

	/// <summary>
	/// Added to speed.y every update after the warning ends. After 100 updates the fall is 0.3
	/// faster.
	/// </summary>
	private float deltaY = 3f/1000;
	private bool isWarn = true;

	public override void onStart ()
	{
		base.onStart();

		atkPower = 10;
		bottom = convertY (96);
		dropRateChance = -100;

		warning = transform.FindChild("warning");
		warnAnim = warning.GetComponent<tk2dSpriteAnimator>();
		warnAnim.Play("warning");
		warnAnim.AnimationCompleted = onWarnComplete;

		pointValue = 0;
		atkPower = 10;
		dropRateChance = 0;
		dropRatePool = 0;			
	}

	private void onWarnComplete (tk2dSpriteAnimator arg1, tk2dSpriteAnimationClip arg2)
	{
		isWarn = false;
		warning.gameObject.SetActive(false);
	}

	public override void onUpdate ()
	{
		base.onUpdate();

		if (!isWarn) 
		{
			speed.y += deltaY;
		}

		if (reachBottom())
		{
            direction.y = 0;
			// The flag and the enemy count are handled before the self-damage, so they are already
			// set when the base death handling runs.
			sendDieMessage = false;
            EnemyManager.Instance.decreaseEnemy();
            getDamage(null);

			SoundManager.PlaySound(SoundManager.GameAudio.metalCrash);				
		}
	}	

	public override void die (tk2dSpriteAnimator arg1, tk2dSpriteAnimationClip arg2)
	{
		if (!isHitPlayer) 
		{
			GameModel.GetInstance().questManager.handleDodgeQuest(this);
		}

		base.die(arg1, arg2);
	}

	public override void getDamage(Transform weapon)
	{
		if (weapon == null)
		{
            base.getDamage(weapon);
        }
    }

    public override void froze()
    {
        

    }
}
