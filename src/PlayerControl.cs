/*
 * Drives the player character: movement, jumping, taking damage, healing and armor, on top of the
 * shared movement base class. Input calls doLeft, doRight, doJump and doStop to set direction, and
 * onUpdate applies gravity while a jump lasts. Each life change goes through addLife, which takes
 * hits on armor before life, spills surplus healing into armor for some characters, and ends the
 * game at zero life. recoverTimer is shared by getDamage, setInvincible and onUpdate: it gives a
 * short stun and a window in which further hits are ignored.
 */
using UnityEngine;

public class PlayerControl : AbstractMoveEntity
{
	public int life = 100;
	public int armorLife = 100;
	public bool canDestroySkull = false;
	public Transform shot;

	public bool isBuyMeat = false;
    public bool isGetHit = false;
    public int armorBuyOnLevel;

	protected int weaponTimer = -1;
	protected float slayinTimerModifier = 0;
	protected string jumpAnim = "jump";
	protected bool jump = false;
    protected Transform weapon;
    protected PlayerModel player;
    protected Item activeItem;
    protected Item armorItem;
    protected int armorlevel = 0;
    protected QuestManager questManager;

    private bool isGetJumpHit = false;
	protected new float deltaSpd = .4f;
	protected new float jumpspeed = 7.8f;
	protected int recoverTimer = 0;

	/*****
	*	advanced
	*******/	
    protected int lightCount = 0;

    public override void onStart() {
        base.onStart();

        activeItem = GameModel.GetInstance().store.getEmtyItem();
        armorItem = GameModel.GetInstance().store.getEmtyItem();

        idleAnim = "walk";
        // The animator and weapon belong to the child object named by Game.player, so the active
        // character has to be chosen before onStart runs.
        anim = GameObject.Find(Game.player).GetComponent<tk2dSpriteAnimator>();
        weapon = GameObject.Find(Game.player).transform.FindChild("weapon");
        player = GameModel.GetInstance().player;
        FindObjectOfType<GuiView>().updateBar(armorLife, "lifebar_armor_lvl01");
        questManager = GameModel.GetInstance().questManager;
        direction.x = 1;
        bottom = 0.3f;
    }

    public virtual float getSlayinModifier() {
        return slayinTimerModifier;
    }

    public int getArmorLevel() {
        return armorlevel;
    }

    public Item getItem() {
        return activeItem;
    }

    public Item getArmor() {
        return armorItem;
    }

    // Update is called once per frame
    public override void onUpdate() {
        // A hit sets recoverTimer to 30 and the state to hitAnim, so base movement and gravity are
        // skipped while the timer is 24 to 29: six frozen frames right after the hit. The timer
        // keeps counting down past zero, and getDamage only accepts a new hit once it is negative.
        if (state != hitAnim || recoverTimer >= 30 || recoverTimer < 24) {
            base.onUpdate();
            if (jump) {
                // With these values a jump starts at 7.8 / 50 = 0.156 upward and loses 0.008 per
                // frame, so speed.y turns negative after about 20 frames.
                speed.y -= deltaSpd / 50;
            }
        }
        recoverTimer--;
    }

    protected virtual void onCollisionGrass() {
        // isGetJumpHit records whether the player was hit during the current jump. It is cleared
        // by doJump, so the quest is told about jumps made without being hit.
        if (!isGetJumpHit && jump) {
            questManager.handleJump();
        }
        // Touching grass on the way up does not end the jump. Only a falling player lands and gets
        // back the walk animation.
        if (jump && speed.y < 0) {
            anim.Play(idleAnim);
            direction.y = 0;
            speed.y = 0;
            jump = false;
        }
    }

    private void OnCollisionEnter2D(Collision2D coll) {
        if (coll.gameObject.name == "Background-grass" && anim) {
            onCollisionGrass();
        }
    }

	public virtual void buy(Item item) {
        questManager.handleBuying(item);
		if (item.id == StoreModel.MEAT) {
			isBuyMeat = true;
			addLife(20);
			GameModel.GetInstance().achievement.eatMeat();
		}
	}

	public virtual void buyArmor(Item item) {
        // slayinTimerModifier 0.25 is read by the slain-combo timer and makes it drain 0.75
        // instead of 1 per frame while above 30.
        armorItem = item;
        armorlevel ++;
		armorBuyOnLevel = Game.level;
		slayinTimerModifier = .25f;
	}

	public virtual void doLeft() {
		if (!Game.pause) {
			direction.x = -1;
			// localScale.x is used as the facing flag (1 right, -1 left), and flip runs only when
			// it disagrees with the new direction.
			if (transform.localScale.x == 1) {
				flip();
			}
		}
	}

	public virtual void doRight() {
		if (!Game.pause) {
			direction.x = 1;
			if (transform.localScale.x == -1) {
				flip();
			}
		}
	}

	public virtual void doJump() {
		if (!Game.pause && !jump) {
			jump = true;
			direction.y = 1;
			// The jump speed is divided by 50, the same per-frame scale that onUpdate uses for
			// gravity.
			speed.y = jumpspeed/50;
			anim.Play(jumpAnim);
			isGetJumpHit = false;
		}
	}

	public void doStop() {
		direction.x = 0;
	}

	public virtual void getDamage(GameObject _enemy) {
	    // Hits are ignored until recoverTimer has counted below zero, which is about 31 updates
	    // after the last hit or level-up.
	    if (recoverTimer < 0) {
        	isGetHit = true;
        	isGetJumpHit = jump;
            anim.Play(hitAnim);
            state = hitAnim;
            // Replacing AnimationCompleted makes the end of the hit clip return the player to the
            // jump or walk animation and clear the hit state.
            anim.AnimationCompleted = completeDamageAniamtion;
            
    		var dmg = _enemy.GetComponent<AbstractMoveEntity>().atkPower;
    		addLife(-dmg);
    		var name = _enemy.name;
    		// Spawned enemies carry a "(Clone" suffix, which is cut off so the damage log shows
    		// the plain name, e.g. "Bat(Clone)" becomes "Bat".
    		if (name.IndexOf("(Clone") > -1) {
    			name = name.Remove(name.IndexOf("(Clone"));
    		}
            FindObjectOfType<GuiView>().lifeLog(name, -dmg);

            SoundManager.PlaySound(SoundManager.GameAudio.playerHurt);
            setInvincible();
            // Any hit resets the score multiplier and marks the boss-attack quest as failed.
            GameModel.GetInstance().player.scoreMultiplier = 1;
            GameModel.GetInstance().questManager.damagedInBossAttack = true;
	    }
	}

	public void setInvincible() {
		recoverTimer = 30;
	}

    protected virtual void completeDamageAniamtion(tk2dSpriteAnimator arg1, tk2dSpriteAnimationClip arg2) {
        if (jump) {
            anim.Play(jumpAnim);
        }
        else {
            anim.Play(idleAnim);
        }

        state = idleAnim;
    }

    private void hideBreakArmor(tk2dSpriteAnimator arg1, tk2dSpriteAnimationClip arg2) {
        arg1.gameObject.SetActive(false);
        Game.pause = false;
    }

    protected virtual void loseArmor() {
        questManager.handleBreakArmor();
        armorlevel = 0;
        armorItem = GameModel.GetInstance().store.getEmtyItem();
    }

	public void addLife(int i) {


		// Damage goes only to armor while any armor remains; life is untouched by that hit.
		// Healing always goes to life.
		if (i < 0 && armorLife > 0) {
			if (Game.player == "wizard") {
				// A wizard's armor loses a fixed 35 per hit, whatever the enemy's attack power.
				i = -35;
			}
			armorLife += i;
			FindObjectOfType<GuiView>().updateBar(armorLife, "lifebar_armor_lvl01");
			if (armorLife <= 0) {
				EffectsContainer.Instance.showArmorDebris();

				var go = EffectsContainer.Instance.breakArmor;
				go.gameObject.SetActive(true);
				go.transform.position = transform.position;
				go.GetComponent<tk2dSpriteAnimator>().Play();
				go.GetComponent<tk2dSpriteAnimator>().AnimationCompleted = hideBreakArmor;

				// The game stays paused during the armor-break animation, and hideBreakArmor
				// resumes it when the clip ends.
				Game.pause = true;

				loseArmor();

				SoundManager.PlaySound(SoundManager.GameAudio.playerDie);
			}
		}
		else {
		    // overflow is the healing beyond full life, worked out before clamping: at 95 life,
		    // +20 gives overflow 15 and life 100.
		    var overflow = life + i - 100;
			life += i;
			life = Mathf.Clamp(life, 0, 100);

    		FindObjectOfType<GuiView>().updateBar(life, "lifebar_armor_lvl00");

    		// A knight wearing armor turns that surplus into armor, so the example above adds 15
    		// armor, capped at 100.
    		if (Game.player == "knight" && armorlevel > 0 && overflow > 0) {
    		    armorLife += overflow;
        		armorLife = Mathf.Clamp(armorLife, 0, 100);
                FindObjectOfType<GuiView>().updateBar(armorLife, "lifebar_armor_lvl01");
    		}
    		else if (Game.player == "wizard" && armorlevel > 3) {
    		    // A wizard above armor level 3 gains the whole amount as armor as well. Damage
    		    // reaches this branch only with armor at 0, and the clamp keeps it there.
    		    armorLife += i;
                armorLife = Mathf.Clamp(armorLife, 0, 100);
                FindObjectOfType<GuiView>().updateBar(armorLife, "lifebar_armor_lvl01");
    		}
		}

		// The check runs after both branches, but only the life branch can lower life.
		if (life <= 0) {
			FindObjectOfType<GUIManager>().handleGameOver();
			Game.playerControl().gameObject.SetActive(false);

			SoundManager.PlaySound(SoundManager.GameAudio.playerDie);
			GameModel.GetInstance().achievement.die();
		}
	}

	public virtual void EnemyDie(Transform enemy) {
		
	}

	protected void createLight() {
		var start = transform.position;
		var enemies = FindObjectsOfType<EnemyBehaviour>();
		start.y = .32f;
		// The spell starts at a fixed height of 0.32 above the x position of one enemy picked at
		// random.
		start.x = enemies[Random.Range(0, enemies.Length)].transform.position.x;
		var lightShot = Instantiate(shot, start, Quaternion.identity) as Transform;
		var script = lightShot.gameObject.GetComponent<SpellShotBehaviour>();
		script.type = WizardControl.SPELL_CHAIN_LIGHT;
		lightShot.transform.parent = transform.parent;
		script.direction.x = 0;
		script.direction.y = 0;
		// Direction is zeroed and speed carries the facing sign, so the shot moves along its
		// facing.
		script.speed = new Vector2(transform.localScale.x, 0);
	}

    public virtual void addLifeFromGold(int type) {
        
        if (type == CoinBehaviour.SILVER) {
            addLife(1);
            FindObjectOfType<GuiView>().lifeLog("silver", 1);
        }
        else if (type == CoinBehaviour.GOLD) {
            addLife(2);
            FindObjectOfType<GuiView>().lifeLog("gold", 2);
        }
        else if (type == CoinBehaviour.BIG_GOLD) {
            addLife(10);
            FindObjectOfType<GuiView>().lifeLog("big gold", 10);
        }
    }

    protected void setAlpha(float alpha) {
        GameObject.Find(Game.player).GetComponent<tk2dSprite>().color = new Color(1,1,1, alpha);
    }

    public override void pause() {
        base.pause();
        var anims = GetComponentsInChildren<tk2dSpriteAnimator>();
        foreach (var anim in anims) {
            anim.Pause();
        }
    }

    public override void unpause() {
        base.unpause();
        var anims = GetComponentsInChildren<tk2dSpriteAnimator>();
        foreach (var anim in anims) {
            anim.Resume();
        }
    }

    public bool isJump() {
        return jump;
    }
}
