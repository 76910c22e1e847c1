/*
 * Runs a boss that surfaces from mud, rises to top, may fire an aimed shot, then sinks below
 * bottom and resurfaces somewhere else. A string state cycles through mud, new, preattack, attack,
 * down and back to mud. doDecision advances the middle steps, while onUpdate handles the mud
 * countdown and the top and bottom checks. Surfacing spots and pod spawn spots both come from one
 * shuffled list of seven x values that getX rotates through. Hits land only in preattack or
 * attack, and a hit turns off the colliders and sends the boss down.
 */
using System.Collections.Generic;
using UnityEngine;

public class Boss4Behaviour : AbstractBossBehaviour
{
    public Transform shot;

    public Transform pod;

    private int shotCount;

    private int shotTimer;

    private int podCount;

    /// <summary>
    /// Counted down every frame outside mud. A pod spawns only on the frame it reaches exactly
    /// zero, and doDecision resets it to 50 to 99 at each surfacing.
    /// </summary>
    private int podTimer = 150;

    private int mudTimer;

    private List<float> points;

    private bool isFirst = true;

    private int delay = -8;

    private MudBehaviour mud1;

    private MudBehaviour mud2;

    public override void onStart()
    {
        base.onStart();
        this.life = 12;
        this.atkPower = 8;
        this.pointValue = 1500;
        this.shotCount = 1;
        top = 1.25f;
        bottom = -0.7f;
        this.podCount = 1;
        this.state = "mud";
        this.mudTimer = 110;
        this.mud1 = this.transform.FindChild("mud1").GetComponent<MudBehaviour>();
        this.mud2 = this.transform.FindChild("mud2").GetComponent<MudBehaviour>();
        this.mud1.setParent(base.transform);
        this.mud2.setParent(base.transform);
        this.mud1.show(this.mudTimer, this.delay);
        this.mud2.show(this.mudTimer, this.delay);
        base.name = EnemyStatic.BOSS4;
        SoundManager.PlaySound(SoundManager.GameAudio.dirtRumble);
        this.points = new List<float>
        {
            this.convertX(0f),
            this.convertX(64f),
            this.convertX(144f),
            this.convertX(224f),
            this.convertX(304f),
            this.convertX(368f),
            this.convertX(416f)
        };
        // Shuffled once per boss; getX then cycles through this order.
        ArrayUtil.shuffleList<float>(this.points);

        if (Game.player == "tamer")
        {
            BoxCollider2D c = GetComponent<BoxCollider2D>();
            c.size = new Vector2(0.84f, 1.5f);
            c.center = new Vector2(-0.04f, -0.34f);
        }
    }

    private float getX()
    {
        // Takes the front value and moves it to the back, so all seven positions come up once
        // before any repeats. Pods and relocations draw from the same sequence.
        float result = points[0];
        points.RemoveAt(0);
        points.Add(result);
        return result;
    }

    public override void onUpdate()
    {
        // Faces the player every frame, even in the mud: scale -1 when the player is at or left of
        // the boss.
        setScaleX((Game.getPlayerPos().x <= transform.position.x) ? -1 : 1);

        if (this.state == "mud")
        {
            // While in mud, base.onUpdate is skipped, so the boss does not move until mudTimer
            // counts down from 110, or from 60 after a dive.
            if (--this.mudTimer == 0)
            {
                this.state = "new";
            }
        }
        else
        {
            base.onUpdate();

            if (this.state == "new")
            {
                if (transform.position.y >= top)
                {
                    this.direction.y = 0f;
                    this.doDecision();
                }
            }

            if (this.state == "down")
            {
                // Resurfacing: the boss moves to the next getX position at bottom and is set to
                // rise at 0.04, slower than the 0.1 dive. Both colliders, switched off by
                // getDamage, are switched back on.
                if (transform.position.y <= bottom)
                {
                    this.direction.y = 1f;
                    this.setXY(this.getX(), bottom);
                    this.shotCount = 1;
                    this.state = "mud";
                    this.mudTimer = 60;
                    this.mud1.show(this.mudTimer, this.delay);
                    this.mud2.show(this.mudTimer, this.delay);
                    SoundManager.PlaySound(SoundManager.GameAudio.dirtRumble);
                    GetComponent<BoxCollider2D>().enabled = true;
                    this.transform.FindChild("stalk").GetComponent<BoxCollider2D>().enabled = true;
                    this.speed.y = 0.04f;
                }
            }

            if (--this.podTimer == 0 && this.podCount > 0)
            {
                this.spawnPod();
            }

            // Set to 7 on entering preattack; getDamage accepts hits only once it is below zero.
            this.recoveryTimer--;
        }
    }
    private void spawnPod()
    {
        Transform newPod = UnityEngine.Object.Instantiate(this.pod) as Transform;
        newPod.position = new Vector3(this.getX(), -0.75f, 10.4f);
        newPod.parent = base.transform.parent;
    }

    private void doShot(tk2dSpriteAnimator arg1, tk2dSpriteAnimationClip arg2)
    {
        // Called when the attack clip completes.
        this.anim.PlayFromFrame(this.idleAnim, 3);
        this.decisionTimer = UnityEngine.Random.Range(100, 115);
        this.shotCount--;
        Vector3 playerPos = Game.getPlayerPos();
        Vector3 position = base.transform.position;
        // Muzzle sits 0.6 units ahead in the facing direction and 0.06 up.
        position.x += 0.28f * base.transform.localScale.x + 0.32f * base.transform.localScale.x;
        position.y += 0.06f;
        Transform newShot = UnityEngine.Object.Instantiate(this.shot, position, Quaternion.identity) as Transform;
        newShot.parent = base.transform.parent;
        Boss4ShotBehaviour boss4ShotBehaviour = newShot.gameObject.AddComponent<Boss4ShotBehaviour>();
        boss4ShotBehaviour.direction.x = base.transform.localScale.x;
        boss4ShotBehaviour.direction.y = -1f;
        float distance = Vector2.Distance(new Vector2(playerPos.x, playerPos.y), new Vector2(position.x, position.y));
        // Dividing the offset by distance / 3 scales it to length 3. Example: from (0, 0) to a
        // player at (3, -4), distance is 5 and flight time 5/3, so x = -1.8 and y = 2.4. x is
        // stored as 1.8, with its sign taken from direction.x, the facing.
        float flightTime = distance / 3f;
        float x = (position.x - playerPos.x) / flightTime;
        float y = (position.y - playerPos.y) / flightTime;
        boss4ShotBehaviour.speed = new Vector2(Mathf.Abs(x), y);
        SoundManager.PlaySound(SoundManager.GameAudio.harpyShot);
    }

    protected override void doDecision()
    {
        if (this.state == "new")
        {
            this.state = "preattack";
            // The first surfacing waits 18 frames, later ones 30.
            this.decisionTimer = this.isFirst ? 18 : 30;
            this.recoveryTimer = 7;
            this.anim.Play(this.idleAnim);
            this.podTimer = UnityEngine.Random.Range(50, 100);
            SoundManager.PlaySound(SoundManager.GameAudio.boss1Crash);
        }
        else if (this.state == "preattack")
        {
            this.state = "attack";

            // The first cycle fires nothing: a 2-frame timer moves on to attack, and the next
            // decision sends the boss down.
            if (!this.isFirst)
            {
                this.decisionTimer = UnityEngine.Random.Range(100, 115);
                this.anim.Play("attack");
                this.anim.AnimationCompleted = this.doShot;
            }
            else
            {
                this.decisionTimer = 2;
                this.isFirst = false;
            }
        }
        else if (this.state == "attack")
        {
            this.moveDown();
        }
    }

    private void moveDown()
    {
        // The state becomes "down" at once, but direction.y is still 0, so the dive only starts in
        // onCloseComplete after the close clip ends.
        this.anim.Play("close");
        this.anim.AnimationCompleted = this.onCloseComplete;
        this.state = "down";
    }

    private void onCloseComplete(tk2dSpriteAnimator arg1, tk2dSpriteAnimationClip arg2)
    {
        this.anim.Play("idle_closed");
        this.direction.y = -1f;
        this.speed.y = 0.1f;
    }

    protected override void onHitComplete(tk2dSpriteAnimator arg1, tk2dSpriteAnimationClip arg2)
    {
        base.onHitComplete(arg1, arg2);
        // Once the hit clip finishes, the boss retreats straight away.
        this.moveDown();
    }

    public override void getDamage(Transform weapon)
    {
        if (this.state == "preattack" || this.state == "attack")
        {
            if (recoveryTimer < 0)
            {
                base.getDamage(weapon);
                this.isFirst = false;
                // Colliders stay off until the next resurfacing, which limits each surfacing to
                // one hit.
                GetComponent<BoxCollider2D>().enabled = false;
                this.transform.FindChild("stalk").GetComponent<BoxCollider2D>().enabled = false;
            }
        }
    }

    public override void dissolve()
    {
        base.dissolve();

        // Pods and shots still in the scene are removed with the boss.
        foreach (Boss4PodBehaviour podBehaviour in FindObjectsOfType<Boss4PodBehaviour>())
        {
            Destroy(podBehaviour.gameObject);
        }

        foreach (Boss4ShotBehaviour shotBehaviour in FindObjectsOfType<Boss4ShotBehaviour>())
        {
            Destroy(shotBehaviour.gameObject);
        }

        this.transform.FindChild("stalk").gameObject.SetActive(false);
    }

    public override void pause()
    {
        base.pause();
        // The stalk child has its own animator, so it is paused and resumed together with the
        // boss.
        this.transform.FindChild("stalk").GetComponent<tk2dSpriteAnimator>().Pause();
    }

    public override void unpause()
    {
        base.unpause();
        this.transform.FindChild("stalk").GetComponent<tk2dSpriteAnimator>().Resume();
    }
}
