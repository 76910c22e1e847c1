/*
 * A grave that rises beside its mud, fires three skull shots in the direction it faces, then plays
 * its hide clip and removes itself. Decisions move it from "new" to "up" to "shot". onUpdate
 * detects reaching the top, and each shot clip's completion fires the skull and sets the wait
 * before the next shot.
 */
using UnityEngine;

public class GraveBehaviour : EnemyBehaviour
{
	public Transform shot;
    public Transform mud;
	private int shotCount;
	private tk2dSpriteAnimator mudAnim;
    private int mudlife;

	public override void onStart()
	{
		base.onStart();

		decisionTimer = 55;
		pointValue = 50;

        atkPower = 5;
        dropRateChance = 3;
        dropRatePool = 20;

		shotCount = 3;

		mud.gameObject.SetActive(true);
		mud.parent = transform.parent;

		SoundManager.PlaySound(SoundManager.GameAudio.dirtRumble);
        mudlife = 70;

        mud.GetComponent<MudBehaviour>().show(mudlife, 20);
	}

	public override void onUpdate()
	{
		base.onUpdate();

		if (state == "up" && reachTop())
		{
			state = "shot";
			direction.y = 0;
		}
	}

	private void doShot(tk2dSpriteAnimator arg1, tk2dSpriteAnimationClip arg2)
	{
		anim.Play(idleAnim);
		
		Vector3 p = transform.position;
		// Offset 0.32 along the facing direction, so the skull starts in front of the grave.
		p.x += transform.localScale.x * 0.32f;

		Transform s = Instantiate(shot, p, Quaternion.identity) as Transform;
		s.parent = transform.parent;

		SkullShotBehaviour skullShot = s.gameObject.AddComponent<SkullShotBehaviour>();

		skullShot.direction.x = transform.localScale.x;
		skullShot.direction.y = 0;

		shotCount -= 1;

        firstShot = true;
		SoundManager.PlaySound(SoundManager.GameAudio.graveShot);

		// Below level 40 the wait is 200 updates and from 41 to 79 it is 160; level 40 itself and
		// levels of 80 or more take 100.
		if (Game.level < 40)
		{
			decisionTimer = 200;
		}
		else if (Game.level > 40 && Game.level < 80)
		{
			decisionTimer = 160;
		}
		else
		{
			decisionTimer = 100;
		}
	}

	protected override void doDecision()
	{
		if (state == "new")
		{
			state = "up";
			direction.y = 1;
			top = convertY(96);
			decisionTimer = 80;
		}
		else if (state == "shot")
		{
			if (shotCount > 0)
			{
				anim.Play("shot");
				anim.AnimationCompleted = doShot;
			}
			else
			{
				anim.Play("hide");
				anim.AnimationCompleted = die;
				state = "die";
				// Clearing alive here makes getDamage ignore hits during the hide clip.
				alive = false;
			}
		}
	}
} // GraveBehaviour
