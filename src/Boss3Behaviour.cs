/*
 * Drives a boss that splits when killed. The large form drops from above and picks random
 * horizontal moves. On death it spawns three copies of the boss_sm prefab, given pos 0 to 2, while
 * a medium form spawns two, one sent right and one left. Medium and small forms hop along a cosine
 * arc and turn back at the left and right bounds. Every form can be damaged only once its state is
 * "move", and small forms share a static counter that decides which one goes through the base
 * damage path.
 */
using UnityEngine;

public class Boss3Behaviour : AbstractBossBehaviour
{
    private string LARGE = "large";

    private string MEDIUM = "medium";

    private string SMALL = "small";

    public string size = "large";

    public Transform boss_sm;

    private float angle = 90f;

    private int pos;

    /// <summary>
    /// Grace period before contact damage: copied from decisionTimer in onStart and decremented
    /// every update, so hitPlayer only passes through once it drops below zero.
    /// </summary>
    private int hitPlayerTimer;

    public static int SMALL_COUNT = 0;

    public override void onStart()
    {
        base.onStart();

        life = 0;
        anim.Play("spawn");

        atkPower = 8;

        if (size == LARGE)
        {
            top = 0.96f;
            pointValue = 8;
            atkPower = 6;
            left = convertX(0f);
            right = convertX(384f);
            setY(convertY(192f));
        }
        else if (size == MEDIUM)
        {
            left = convertX(0f);
            right = convertX(416f);
            // pos is assigned by the parent's die right after instantiation, so it has to be in
            // place before this runs. Traced: pos 0 gives timer 30, speed 0.04, direction 1; pos 1
            // gives 30, 0.02, -1; pos 2 gives 60, 0.04, -1.
            decisionTimer = ((pos != 2) ? 30 : 60);
            direction.y = 0f;
            speed.x = (pos != 1 ? 2f : 1f) / 50f;
            direction.x = ((pos != 0) ? (-1) : 1);
            setScaleX(direction.x);
            pointValue = 8;
        }
        else if (size == SMALL)
        {
            left = convertX(0f);
            right = convertX(436f);
            decisionTimer = 30;
            direction.y = 0f;
            // direction.x is set by the medium parent's die: the child sent right (1) moves at
            // 0.06, the one sent left at 0.08.
            speed.x = direction.x == 1f ? 0.06f : 0.08f;
            pointValue = 1200;
        }
        // Integer Random.Range excludes its upper bound, so the suffix runs from 1 to 199.
        name = EnemyStatic.BOSS3 + UnityEngine.Random.Range(1, 200);
        hitPlayerTimer = this.decisionTimer;
    }


    protected override void hitPlayer(Collider2D otherCollider)
    {
        if (hitPlayerTimer < 0)
        {
            base.hitPlayer(otherCollider);
        }
    }

    public override void onUpdate()
    {
        base.onUpdate();
        hitPlayerTimer--;

        if (size == LARGE)
        {
            // Only the large form waits to reach top; its first decision ends the "new" state.
            if (transform.position.y >= top && state == "new")
            {
                anim.Play(idleAnim);
                direction.y = 0f;
                doDecision();
            }
        }
        else
        {
            if (size == MEDIUM)
            {
                // Height is 0.64 + cos(angle) * 1.26 while angle drops 3 degrees a frame from 90
                // to -90. Each hop rises from 0.64 to a peak of 1.9 at angle 0 and lands after 60
                // frames.
                setY(0.64f + Mathf.Cos(Mathf.Deg2Rad * angle) * 63f / 50f);
                angle -= 3f;
            }
            else
            {
                // Small hop: 0.44 + cos(angle) * 1.4 at 4 degrees a frame, peaking at 1.84 and
                // landing after 45 frames.
                setY(0.44f + Mathf.Cos(Mathf.Deg2Rad * angle) * 70f / 50f);
                angle -= 4f;
            }

            // The first landing sets state to "move", which getDamage requires. Every landing
            // restarts the arc and the idle clip from time 0.
            if (angle <= -90f)
            {
                if (state != "move")
                {
                    state = "move";
                    anim.Play(idleAnim);
                }
                angle = 90f;
                anim.Stop();
                anim.PlayFrom("idle", 0f);
            }

            if (reachLeft() || reachRight())
            {
                direction.x *= -1f;
                setScaleX(direction.x);
            }
        }
    }

    protected override void doDecision()
    {
        if (size == LARGE)
        {
            // Gives 0, 1 or 2: stand, go left or go right. The sprite scale is set to the opposite
            // of direction.x.
            int move = UnityEngine.Random.Range(0, 3);
            state = "move";

            if (move == 0)
            {
                direction.x = 0f;
            }
            else if (move == 1)
            {
                direction.x = -1f;
                setScaleX(-direction.x);
            }
            else
            {
                direction.x = 1f;
                setScaleX(-direction.x);
            }
            // 60 to 119 frames until the next decision.
            decisionTimer = UnityEngine.Random.Range(60, 120);
        }
    }

    public override void getDamage(Transform weapon)
    {
        if (state == "move" && alive)
        {
            SoundManager.PlaySound(SoundManager.GameAudio.enemyHurt);

            // Large and medium forms die at once, and die spawns their children.
            if (size == LARGE || size == MEDIUM)
            {
                this.die(null, null);
                this.alive = false;
            }
            else
            {
                // The hit that brings the shared counter to zero uses the base damage handling.
                // Any other small form plays dieAnim and calls die when the clip completes.
                SMALL_COUNT--;
                if(SMALL_COUNT == 0) {
                    base.getDamage(weapon);
                } else {
                    anim.Play(this.dieAnim);
                    anim.AnimationCompleted = this.die;
                    this.alive = false;
                }
            }
        }
    }

    private Transform createNewBoss()
    {
        Transform newBoss = UnityEngine.Object.Instantiate(boss_sm) as Transform;
        newBoss.parent = base.transform.parent;
        // The copy starts at this boss's position under the same parent.
        newBoss.position = base.transform.position;
        return newBoss;
    }

    public override void die(tk2dSpriteAnimator arg1, tk2dSpriteAnimationClip arg2)
    {
        if (size == LARGE)
        {
            for (int i = 0; i < 3; i++)
            {
                Transform child = createNewBoss();
                Boss3Behaviour childBoss = child.gameObject.GetComponent<Boss3Behaviour>();
                childBoss.pos = i;
            }
        }
        else if (size == MEDIUM)
        {
            for (int j = 0; j < 2; j++)
            {
                Transform child = createNewBoss();
                Boss3Behaviour childBoss = child.gameObject.GetComponent<Boss3Behaviour>();

                if(j == 0) {
                    childBoss.direction.x = 1f;
                } else {       
                    childBoss.direction.x = -1f;
                }
                childBoss.direction.y = 1f;
            }
        }
        // All forms report the kill before base.die, including small ones, which spawn nothing.
        GameModel.GetInstance().questManager.handleKillEnemy(base.transform);
        base.die(arg1, arg2);
    }

    public override void dissolve()
    {
        dieAnim = "die_final";
        anim.Play(this.dieAnim);
        anim.AnimationCompleted = this.die;
    }
}
