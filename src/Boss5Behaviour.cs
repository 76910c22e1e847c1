/*
 * Drives a segmented worm boss: the head follows scripted routes, and 20 separate body objects
 * replay its recorded path with growing delays. setRoutine builds one of four routes as parallel
 * lists of directions and frame counts. startMove pops one entry each time decisionTimer runs out,
 * and when the lists are empty doDecision clears the recording and chooses the next route. While
 * storePosition is set, each update appends the head's position and rotation, and each body
 * indexes these with its own counter. The head can be hurt only after all 20 segments are damaged,
 * and each segment hit starts a 60-frame hit period for the head and all segments.
 */
using System.Collections;
using UnityEngine;

public class Boss5Behaviour : AbstractBossBehaviour
{
    /// <summary>
    /// Frames of hit animation and immunity after a segment is damaged; segments use it too.
    /// </summary>
    public const int HIT_NOT_AFFECTED_TIME = 60;

    private const string UP = "up";

    private const string RIGHT = "right";

    private const string LEFT = "left";

    private const string DOWN = "down";

    private const string WAIT = "wait";

    public Transform pod;

    public Transform body;

    private int podTimer = -1;

    private int bodyDamagedCount;

    private int waitingChildsTimer = -1;

    private int routine;

    private int hitTimer = -1;

    /// <summary>
    /// Head positions and rotations, one per update while storePosition is true; cleared at every
    /// new routine.
    /// </summary>
    public ArrayList prevPos;

    public ArrayList prevRot;

    /// <summary>
    /// Frames of recorded path between neighbouring segments.
    /// </summary>
    private int NEXT_DELAY;

    public bool storePosition;

    private ArrayList routDirection;

    private ArrayList routTime;

    private bool showMud;

    public override void onStart()
    {
        base.onStart();

        this.prevPos = new ArrayList();
        this.prevRot = new ArrayList();
        // Example: speed.x 0.02 gives 25, so segment 3 starts following 75 frames after recording
        // begins.
        this.NEXT_DELAY = Mathf.RoundToInt(0.5f / this.speed.x);
        this.createBody();
        this.bottom = -1f;
        this.life = 0;
        this.hitAnim = "head_hit";
        this.idleAnim = "head_idle";
        this.atkPower = 5;
        this.pointValue = 1000;
        this.setXY(this.convertX(300f), this.convertY(186f));
        this.doDecision();
    }

    private void createBody()
    {
        // Twenty segments named body1 to body20; segment i starts its counter at -NEXT_DELAY * i.
        for (int i = 1; i < 21; i++)
        {
            Transform bodyPart = Object.Instantiate(this.body, base.transform.position, Quaternion.identity) as Transform;
            bodyPart.parent = base.transform.parent;
            bodyPart.name = "body" + i;
            Boss5BodyBehaviour bodyBehaviour = bodyPart.gameObject.GetComponent<Boss5BodyBehaviour>();
            bodyBehaviour.nextDelay = -this.NEXT_DELAY * i;
        }
    }

    private void moveLeft()
    {
        this.direction.y = 0f;
        this.direction.x = -1f;
        // The z rotation matches travel direction: 0 for right, 90 for up, 180 for left, -90 for
        // down.
        this.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, 180f));
    }

    private void moveRight()
    {
        this.direction.y = 0f;
        this.direction.x = 1f;
        this.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));
    }


    private void moveDown()
    {
        this.direction.y = -1f;
        this.direction.x = 0f;
        this.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, -90f));
        // Clears the once-per-dive flag that checkGround uses.
        this.showMud = false;
    }

    private void moveUp()
    {
        this.direction.x = 0f;
        this.direction.y = 1f;
        this.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, 90f));
    }

    protected override void stop()
    {
        base.stop();
        this.transform.Rotate(0f, 0f, 90f);
    }

    /// <summary>
    /// Left empty; decisionTimer is counted down in onUpdate here instead.
    /// </summary>
    protected override void tickDecisionTimer()
    {
    }

    public override void onUpdate()
    {
        if (this.storePosition)
        {
            // Recorded before base.onUpdate, so each entry holds the position at the start of the
            // frame.
            this.prevPos.Add(transform.position);
            this.prevRot.Add(transform.localRotation);
        }

        base.onUpdate();

        if (--this.decisionTimer == 0)
        {
            this.startMove();
        }

        if (--this.waitingChildsTimer == 0)
        {
            this.doDecision();
        }

        // Only active after routine 3 sets 144: the timer falls to 1, spawning at 120, 80 and 40,
        // which gives three grubs over the 144-frame left leg.
        if (this.podTimer > 1)
        {
            if (--this.podTimer % 40 == 0)
            {
                this.spawnPod();
            }
        }

        // Starts at -1 and reaches 0 again only 60 frames after onDamage.
        if (--this.hitTimer == 0)
        {
            this.anim.Play(this.idleAnim);
        }

        checkGround();
    }

    private void moveBody()
    {
    }

    private void spawnPod()
    {
        Transform grub = UnityEngine.Object.Instantiate(this.pod) as Transform;
        Vector3 position = base.transform.position;
        position.z -= 0.2f;
        grub.position = position;
        grub.parent = base.transform.parent;
    }

    private void startMove()
    {
        // When the route is used up, a new routine is chosen.
        if (this.routDirection.Count == 0)
        {
            this.doDecision();
            return;
        }

        // Both lists are consumed in step and must stay the same length. WAIT matches none of the
        // branches below, so the current direction is kept for its frames.
        string nextDirection = (string)this.routDirection[0];
        this.routDirection.RemoveAt(0);
        this.decisionTimer = (int)this.routTime[0];
        this.routTime.RemoveAt(0);

        if (nextDirection == UP)
        {
            this.moveUp();

        }
        else if (nextDirection == DOWN)
        {
            this.moveDown();

        }
        else if (nextDirection == LEFT)
        {
            this.moveLeft();

        }
        else if (nextDirection == RIGHT)
        {
            this.moveRight();
        }

        if (this.routine == 3 && nextDirection == LEFT)
        {
            this.podTimer = 144;
        }
    }

    private void setRoutine()
    {
        // Gives 0 to 3, but while the state is "new", as on the first call, routine 0 is forced.
        this.routine = UnityEngine.Random.Range(0, 4);

        if (this.state == "new")
        {
            this.routine = 0;
        }

        this.left = Game.left;
        this.right = Game.right;
        this.stop();

        if (this.routine == 0)
        {
            if (this.state != "new")
            {
                // Later routine-0 runs start at x 250 to 455; the first keeps the onStart
                // position.
                this.setXY(this.convertX(UnityEngine.Random.Range(0, 206) + 250f), this.convertY(186f));
            }
            this.routDirection = new ArrayList
            {
                WAIT,
                UP,
                LEFT,
                DOWN,
                WAIT
            };
            // Vertical legs last distance / speed.y frames, e.g. 3.16 / 0.04 = 79.
            int upDownTime = Mathf.RoundToInt(3.16f / this.speed.y);
            this.routTime = new ArrayList
            {
                30,
                upDownTime,
                60,
                upDownTime,
                155
            };

        }
        else if (this.routine == 1)
        {
            this.setXY(this.convertX(UnityEngine.Random.Range(24, 224)), this.convertY(186f));
            this.routDirection = new ArrayList
            {
                WAIT,
                UP,
                RIGHT,
                DOWN,
                WAIT
            };
            int upDownTime = Mathf.RoundToInt(2.92f / this.speed.y);
            this.routTime = new ArrayList
            {
                30,
                upDownTime,
                60,
                upDownTime,
                155
            };
        }
        else if (this.routine == 2)
        {
            this.setXY(this.convertX(UnityEngine.Random.Range(24, 224)), this.convertY(186f));
            this.routDirection = new ArrayList
            {
                WAIT,
                UP,
                RIGHT,
                DOWN,
                RIGHT,
                UP,
                WAIT
            };
            int upTime = Mathf.RoundToInt(2.92f / this.speed.y);
            int downTime = Mathf.RoundToInt(1.36f / this.speed.y);
            int secondUpTime = Mathf.RoundToInt(2.6f / this.speed.y);
            this.routTime = new ArrayList
            {
                30,
                upTime,
                40,
                downTime,
                30,
                secondUpTime,
                170
            };
        }
        else if (this.routine == 3)
        {
            // Starts at the right edge and goes left for 144 frames, matching the pod timer set in
            // startMove.
            this.setXY(this.convertX(432f), this.convertY(186f));
            this.routDirection = new ArrayList
            {
                WAIT,
                UP,
                LEFT,
                DOWN,
                RIGHT,
                DOWN,
                WAIT
            };
            int upTime = Mathf.RoundToInt(2.92f / this.speed.y);
            int downTime = Mathf.RoundToInt(1.36f / this.speed.y);
            int secondDownTime = Mathf.RoundToInt(1.72f / this.speed.y);
            this.routTime = new ArrayList
            {
                30,
                upTime,
                144,
                downTime,
                50,
                secondDownTime,
                170
            };
        }
        // startMove then pops the first WAIT for 30 frames. The state becomes "move" only
        // afterwards, so the "new" check above applies only before the first routine.
        EffectsContainer.Instance.showMud(base.transform);
        this.storePosition = true;
        this.startMove();
        this.state = "move";
    }

    protected override void doDecision()
    {
        this.storePosition = false;
        this.prevPos.Clear();
        this.prevRot.Clear();

        int bodyIndex = 1;
        // Indices follow the order FindObjectsOfType returns, so a segment's delay need not match
        // its name.
        foreach (Boss5BodyBehaviour bodyBehaviour in FindObjectsOfType<Boss5BodyBehaviour>())
        {
            bodyBehaviour.nextDelay = -this.NEXT_DELAY * bodyIndex++;
        }
        this.setRoutine();
    }

    public override void getDamage(Transform weapon)
    {
        if (this.alive && this.hitTimer < 0)
        {
            // The head is hurt only above ground (y over -0.35) and once all 20 segments have been
            // damaged.
            if (transform.position.y > -0.35f && this.bodyDamagedCount >= 20)
            {
                base.getDamage(weapon);
            }
        }
    }

    /// <summary>
    /// Called by a segment when it becomes damaged. It counts that segment and starts the hit
    /// period for the head and, through the loop, for every segment.
    /// </summary>
    public void onDamage()
    {
        this.anim.Play(this.hitAnim);
        this.hitTimer = HIT_NOT_AFFECTED_TIME;
        this.bodyDamagedCount++;

        foreach (Boss5BodyBehaviour bodyBehaviour in FindObjectsOfType<Boss5BodyBehaviour>())
        {
            bodyBehaviour.onDamage();
        }
    }

    private void checkGround()
    {
        // On the first frame of each dive below y 0.14, mud and dirt are shown once; moveDown
        // clears the flag again.
        if (base.transform.position.y < 0.14 && this.direction.y == -1f && !this.showMud)
        {
            this.showMud = true;
            EffectsContainer.Instance.showMud(base.transform);
            EffectsContainer.Instance.showDirt(base.transform.position);
        }
    }

    public override void dissolve()
    {
        // Segments dissolve, the head dies when its clip ends, and leftover mud and grubs are
        // destroyed.
        foreach (Boss5BodyBehaviour bodyBehaviour in FindObjectsOfType<Boss5BodyBehaviour>())
        {
            bodyBehaviour.dissolve();
        }

        this.anim.Play("head_die");
        this.anim.AnimationCompleted = this.die;

        foreach (Boss5Mud boss5Mud in FindObjectsOfType<Boss5Mud>())
        {
            Destroy(boss5Mud.gameObject);
        }

        foreach (Boss5GrubBehaviour boss5GrubBehaviour in FindObjectsOfType<Boss5GrubBehaviour>())
        {
            Destroy(boss5GrubBehaviour.gameObject);
        }
    }
}
