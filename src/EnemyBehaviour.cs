/*
 * Base class for the enemies here: it names each instance uniquely, hurts the player on trigger
 * contact, applies knockback, and handles freezing, mount capture and death. Subclasses override
 * doDecision and set decisionTimer, and tickDecisionTimer calls doDecision when that count runs
 * out. onUpdate runs movement and ticking only while the enemy is not frozen.
 */
using UnityEngine;

public class EnemyBehaviour : AbstractMoveEntity
{
	public int affectedSpell;
	public bool isHitPlayer;
    public int dropRateChance = 2;
    public int dropRatePool = 20;

	/// <summary>
	/// -1 means idle: the post-decrement check fires only when the count passes 0, so a negative
	/// value never triggers a decision until a subclass sets one.
	/// </summary>
	protected int decisionTimer = -1;
	private int mountTimer;
	public bool mount;
    private int frozenTimer;
    private static int NEXTNAME = 0;
    public  bool  frozen;
    private Transform ice;
    public bool canFrozen = true;
    public bool canStuned = true;
    public int pointValue;
    public bool firstShot = false;

    public string defeatBy;
    protected bool sendDieMessage = true;
	
    protected bool pushBackAffect;
	public override void onStart()
	{
		base.onStart();
        // Appends a static counter that grows with every instance, so the first enemy gets suffix
        // 0, the next 1, and so on.
        name = name + string.Empty + (NEXTNAME++) ;
	}

	private int pushBackTimer = -1;
	private float pushBackEffect;
	private void pushBack()
	{
		if (pushBackAffect)
		{
			pushBackTimer = 7;
			// Pushes the enemy away from the player: +16 if it is at or right of the player, -16
			// otherwise. onUpdate spends this push over 7 updates.
			pushBackEffect = transform.position.x >= Game.getPlayerPos().x ? 16 : -16;
		}
	}
	
	private void OnTriggerEnter2D(Collider2D otherCollider)
	{
	    if (!otherCollider) return;
		if (otherCollider.name == "knockback")
		{
			pushBack();
		}
		else
		{
			hitPlayer(otherCollider);
		}
	}

    public bool isAlive(){
        return alive;
    }

	protected virtual void hitPlayer(Collider2D otherCollider)
	{
		PlayerControl player = otherCollider.gameObject.GetComponent(Game.script()) as PlayerControl;
		if (player != null && alive && !frozen)
		{
            isHitPlayer = true;
			player.getDamage(gameObject);
		}
    }

    void OnTriggerStay2D(Collider2D otherCollider)
    {
        if (!otherCollider) return;
        hitPlayer(otherCollider);
    }

	protected virtual void doDecision()
	{
	}

    public virtual void getDamage(Transform weapon){
        // Everything below runs only once, because alive is cleared at the end on every call.
        if (alive){
            if (weapon)
            {
                defeatBy = weapon.name;
            }
            mount = false;
            if (anim)
            {
                anim.enabled = true;
                // die runs when the death clip finishes; without an animator the enemy is
                // destroyed at once.
                anim.AnimationCompleted = die;
                anim.Play(dieAnim);
            } else {
                die(null, null);
            }

            if (sendDieMessage)
            {
                // Enemies spawned by EnemyManager are its children, so this message travels up to
                // it.
                gameObject.SendMessageUpwards("EnemyDie", transform);
            }
            Game.playerControl().EnemyDie(transform);

            if (ice)
            {
                Destroy(ice.gameObject);
                transform.renderer.enabled = true;
            }

            EffectsContainer.Instance.jump_arrow.gameObject.SetActive(false);
            collider2D.enabled = false;
        }

        alive = false;
    }
	public virtual void die(tk2dSpriteAnimator arg1, tk2dSpriteAnimationClip arg2)
    {
		Destroy(gameObject);
	}

	/// <summary>
	/// Reached by EnemyManager's remove broadcast; it destroys living enemies without the death
	/// clip, messages or points.
	/// </summary>
	private void remove()
	{
		if (alive)
		{
			die(null, null);
		}
	}

    public virtual void froze()
    {
		if (alive && canFrozen)
        {
            frozen = true;
            anim.enabled = false;
            frozenTimer = 100;

            // An enemy hit by the whisper spell is frozen without an ice block and stays visible.
            if (affectedSpell != WizardControl.SPELL_WHISPER)
            {
                Vector3 icePoint = transform.position;
                icePoint.y -= 0.1f;
                ice = Instantiate(EffectsContainer.Instance.frozeFX, icePoint, Quaternion.identity) as Transform;
                ice.transform.parent = transform.parent;
                transform.renderer.enabled = false;

            }
            GameModel.GetInstance().questManager.handleFrozeEnemy(transform);

        }
    }
    public virtual void readyForMount()
    {
        anim.enabled = false;
        // Clears the mount flag and any "nimb" child on every enemy in the scene first, so only
        // this one stays mounted.
        EnemyBehaviour[] enemies = FindObjectsOfType<EnemyBehaviour>();
        foreach (EnemyBehaviour enemy in enemies)
        {
            enemy.mount = false;
            if (enemy.transform.FindChild("nimb"))
            {
                Destroy(enemy.transform.FindChild("nimb").gameObject);
            } 
        }
        mount = true;
        mountTimer = TamerControl.RECOVERY_WEAPON;

        GameModel.GetInstance().questManager.handleCatchMount(transform);
    }

    void onIceBreak(tk2dSpriteAnimator arg1, tk2dSpriteAnimationClip arg2)
    {
        anim.enabled = true;
        frozen = false;
        affectedSpell = -1;
        Destroy(ice.gameObject);

	}

    protected virtual void tickDecisionTimer(){
        // Post-decrement: a timer set to 40 calls doDecision on the 41st call, then keeps counting
        // below zero until it is set again.
        if (decisionTimer-- == 0)
        {
            doDecision();
        }
    }

    protected override void onStuntUpdate()
    {
        base.onStuntUpdate();

        if (mount)
        {
            if ((mountTimer -= 1) == 0)
            {
                anim.enabled = true;
                mount = false;
                EffectsContainer.Instance.jump_arrow.gameObject.SetActive(false);
                if (transform.FindChild("nimb"))
                {
                    Destroy(transform.FindChild("nimb").gameObject);
                }
                ((TamerControl)Game.playerControl()).hideMount();
            }
        }
    }

	public override void onUpdate(){
        if (!frozen)
        {
            base.onUpdate();
            tickDecisionTimer();

            // The push lasts 7 updates, moving by effect/50 while the effect shrinks by 2 toward
            // zero: 16+14+12+10+8+6+4 = 70, so 1.4 units in total.
            if (pushBackTimer-- > 0)
            {
                setX(transform.position.x + pushBackEffect / 50f);

                if (pushBackEffect > 0)
                {
                    pushBackEffect -= 2;
                }
                if (pushBackEffect < 0)
                {
                    pushBackEffect += 2;
                }
            }
        }
        else if (frozen)
        {
            // With an ice block, unfreezing waits for onIceBreak after the break clip; without
            // one, the enemy resumes at once.
            if ((frozenTimer -= 1) == 0)
            {
                if (ice)
                {
                    ice.gameObject.GetComponent<tk2dSpriteAnimator>().Play("ice_break");
                    ice.gameObject.GetComponent<tk2dSpriteAnimator>().AnimationCompleted = onIceBreak;
                    transform.renderer.enabled = true;  
                }  else {
                    frozen = false;
                    affectedSpell = -1;
                    anim.enabled = true;
                }
                
            }
        }
	}

} // EnemyBehaviour
