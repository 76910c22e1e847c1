/*
 * A grub that falls with growing speed until it lands, then walks toward the player. It re-aims
 * every 46 updates and whenever it passes x = 4 or x = -4, gives no points, and reports its kill
 * to the quest manager before being destroyed.
 */
using UnityEngine;

public class Boss5GrubBehaviour : EnemyBehaviour
{
    private float deltaY = 0.0014f;

    public override void onStart()
    {
        base.onStart();

        anim.Play("grub_drop");
        dieAnim = "grub_die";
        bottom = 0.32f;
        sendDieMessage = false;
        // Replaces the numbered name that base.onStart gave with EnemyStatic.BABY_WORM.
        name = EnemyStatic.BABY_WORM;
        pointValue = 0;
        atkPower = 6;
        speed.y = 0;
        canStuned = false;
    }

    public override void onUpdate()
    {
        base.onUpdate();
        
        if (direction.y < 0)
        {
            // Speed grows by 0.0014 on each falling update, so after 10 updates it is 0.014 faster
            // than at the start.
            speed.y += deltaY;
        }

        if (transform.position.y <= bottom && direction.y != 0)
        {
            direction.y = 0;
            anim.Play("grub_idle");
            doDecision();
        }

        if (transform.position.x > 4 || transform.position.x < -4)
        {
            direction.x = 0;
            doDecision();
        }
    }

    protected override void doDecision()
    {
        if (Game.getPlayerPos().x < transform.position.x)
        {
            direction.x = -1;
            setScaleX(-1);
        }
        else
        {
            direction.x = 1;
            setScaleX(1);
        }

        decisionTimer = 45;

    }

    public override void getDamage(Transform weapon)
    {
        if (alive)
        {
            SoundManager.PlaySound(SoundManager.GameAudio.enemyHurt);
        }
        base.getDamage(weapon);
    }

    public override void die(tk2dSpriteAnimator arg1, tk2dSpriteAnimationClip arg2)
    {
        GameModel.GetInstance().questManager.handleKillEnemy(transform);
        base.die(arg1, arg2);
    }
}
