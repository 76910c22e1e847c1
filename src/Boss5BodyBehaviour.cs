/*
 * Moves one body segment of the worm boss by replaying the head's recorded path. Its nextDelay
 * counter grows by one each update and, once non-negative, indexes the head's prevPos and prevRot
 * lists. Each segment can be damaged once, which reports to the head, and the head then starts the
 * hit period on every segment.
 */
using UnityEngine;

public class Boss5BodyBehaviour : EnemyBehaviour
{
    /// <summary>
    /// Negative while the segment waits; the head sets it to -NEXT_DELAY times the segment index.
    /// </summary>
    public int nextDelay;

    private bool damaged;

    private int hitTimer = -1;

    private Boss5Behaviour boss;

    public override void onStart()
    {
        base.onStart();
        this.sendDieMessage = false;
        this.boss = FindObjectOfType<Boss5Behaviour>();
        this.canFrozen = false;
        this.canStuned = false;
    }

    public void setPosition(Vector3 pos, Quaternion rot)
    {
        pos.z -= 0.1f;
        transform.position = pos;
        transform.localRotation = rot;
    }

    public override void onUpdate()
    {
        if (this.alive)
        {
            if (this.boss.storePosition)
            {
                // The test uses the old value and the read uses the incremented one, so a counter
                // at 0 reads entry 1.
                if (this.nextDelay++ >= 0)
                {
                    this.setPosition((Vector3)this.boss.prevPos[this.nextDelay], (Quaternion)this.boss.prevRot[this.nextDelay]);
                }
            }

            if (--this.hitTimer == 0)
            {
                this.anim.Play(this.idleAnim);
                base.collider2D.enabled = true;
            }
        }
    }

    public override void getDamage(Transform weapon)
    {
        if (!this.damaged && this.hitTimer < 0 && alive)
        {
            // Only above ground; the damaged flag makes each segment count once toward the head's
            // 20.
            if (transform.position.y > -0.35f)
            {
                this.damaged = true;
                base.gameObject.layer = 14;
                this.idleAnim = "idle_damaged";
                this.hitAnim = "hit_damaged";
                this.anim.Play(this.idleAnim);
                // The head's onDamage calls onDamage here as well, so this segment then plays
                // hit_damaged and starts its 60-frame timer.
                FindObjectOfType<Boss5Behaviour>().onDamage();
                EffectsContainer.Instance.showWormDebris(transform.position);
                SoundManager.PlaySound(SoundManager.GameAudio.enemyHurt);
            }
        } 
    }

    public void onDamage()
    {
        this.anim.Play(this.hitAnim);
        this.hitTimer = Boss5Behaviour.HIT_NOT_AFFECTED_TIME;
    }

    public void dissolve()
    {
        // Clearing alive stops path following before die runs at the end of the clip.
        this.alive = false;
        this.dieAnim = "die";
        this.anim.Play(this.dieAnim);
        this.anim.AnimationCompleted = this.die;
    }
}
