/*
 * A pod that stays in its mud for 60 updates, then runs the shared enemy movement until it reaches
 * its top height. There it stops, and one decision cycle later it fires a single upward shot and
 * removes itself when its die clip finishes. It takes no damage and cannot be frozen or stunned.
 */
using UnityEngine;

public class Boss4PodBehaviour : EnemyBehaviour
{

    public Transform shot;

    private MudBehaviour mud;
    private int mudTimer;

    public override void onStart()
	{
		base.onStart();
		top = 0.6f;
        anim.Play("pod_idle");
		dieAnim = "pod_die";
		mud = transform.FindChild("mud").GetComponent<MudBehaviour>();
		mudTimer = 60;
		mud.setParent(transform);
        mud.show(mudTimer, -1);

        state = "mud";
        atkPower = 6;
        canFrozen = false;
        canStuned = false;
	}

    public override void onUpdate()
    {
        if (state == "mud")
        {
            // Pre-decrement: from 60 the pod leaves the mud on the 60th update, and the early
            // return skips base movement and decision ticking until then.
            if (--mudTimer == 0)
            {
                state = "new";
            }
            return;
        }

        base.onUpdate();

        if (transform.position.y >= top && state == "new")
        {
            direction.y = 0;
            // State is still "new" here, so this only sets the 40-count timer; the base tick fires
            // doShot 41 updates later, once state is "up".
            doDecision();
            state = "up";
        }
    }

    private void doShot()
    {
        collider2D.enabled = false;
        anim.Play("pod_die");

        Vector3 p = transform.position;
        p.y += 0.3f;

        Transform s = Instantiate(shot, p, Quaternion.identity) as Transform;
        Boss4ShotBehaviour shotEffect = s.gameObject.AddComponent<Boss4ShotBehaviour>();

        shotEffect.direction.x = 1;
        shotEffect.direction.y = 1;
        shotEffect.speed = new Vector2(0.005f, 0.05f);
        shotEffect.bossFire = false;

        anim.AnimationCompleted = onAttackComplete;
    }

    private void onAttackComplete(tk2dSpriteAnimator arg1, tk2dSpriteAnimationClip arg2)
	{
		Destroy(gameObject);
	}

    public override void getDamage(Transform weapon)
    {

    }

    protected override void doDecision()
    {
        decisionTimer = 40;

        if (state == "up")
        {
            doShot();
            decisionTimer = 40;
        }
    }

}
