/*
 * Drives the ninja player through a two-press attack cycle counted in onUpdate frames. The first
 * press draws the weapon for 30 updates. A second press inside that window teleports the ninja
 * upward, keeps it hidden for a hang time set by the equipped item, then reveals it to attack and
 * fall; the fox slash does a rising attack instead. Item ids 51–59 choose between a clip on the
 * slash child and spawned projectiles, each with its own count and direction. NinjaShadowManager
 * keeps up to three trailing shadow children, one per armor level, and feeds them the player
 * position on every update.
 */
using System;
using UnityEngine;

public class NinjaControl : PlayerControl
{
	public const int FLAME_SCROLL = 51;
	public const int SHURICEN_SPECIAL = 52;
	public const int NINJA_BOMB = 53;
	public const int FOXTAIL_SLASH = 54;
	public const int FIREFOX_SCROLL = 55;
	public const int KUSARI_KAMA = 56;
	public const int KUNAI_STORM = 57;
	public const int FOX_SLASH = 58;
	public const int PROTECTION_SCROLL = 59;
	public const float JUMP_TOP = 2.2f;

	/// <summary>
	/// Set by the first press and cleared by a teleport, so one drawn weapon allows only one jump
	/// attack.
	/// </summary>
	bool attackAvailable = false;
	Transform slash;
	NinjaShadowManager shadow;
	/// <summary>
	/// Counts down after the weapon window ends. While it is 0 or above, doJump ignores input.
	/// </summary>
	int atkInvincibleEndTimer = -1;
	public int jumpOrder = 0;
	TeleportBehaviour teleportAnim;
	int bombCount;
	/// <summary>
	/// Starts below -3 so that none of the onUpdate triggers fire until a jump sets the timer.
	/// </summary>
	int jumpTimer = -11;
	/// <summary>
	/// startNinjaJump resets both times before every jump.
	/// </summary>
	int HANG_TIME = 20;
	int APPEAR_TIME = 2;
		
	public NinjaControl () : base ()
	{
	}

	public override void onStart() {
		base.onStart();	
		// The shadows must exist before the buy below, since buying armor calls shadow.show.
		shadow = new NinjaShadowManager();

		slash = GameObject.Find(Game.player).transform.FindChild("slash");
		slash.gameObject.SetActive(false);
		
		weapon.gameObject.SetActive (false);

		// Ninja items are ids 51–59, so a chosen weapon n maps to item 50 + n.
		if (Game.customWeapon > 0 && GameModel.GetInstance().store.getItemById(Game.customWeapon + 50).id != StoreModel.SOLD) {
			buy(GameModel.GetInstance().store.getItemById(Game.customWeapon + 50));
		}
		
		teleportAnim = EffectsContainer.Instance.ninja_teleport.gameObject.GetComponent<TeleportBehaviour>();
		bombCount = UnityEngine.Random.Range(3, 6);
	}

	public override void buy(Item item) {
		base.buy(item);

		if (item.id == StoreModel.MEAT) {
			return;
		}
	
		if(item.isArmor()) {
			buyArmor(item);
			return;
		} 

		activeItem = item;
	}
	
	public override void buyArmor(Item item) {
		base.buyArmor(item);
		
		shadow.show();
	}

	public override void onUpdate() {
		base.onUpdate();
		
		// The post-decrement compares the old value, so this fires once, when the 30 set by doJump
		// has counted down to 0. The timer then keeps going negative, which doJump reads as the
		// weapon not being drawn.
		if((weaponTimer--) == 0) {
			weapon.gameObject.SetActive(false);
			speed.x = 0.04f;
			atkInvincibleEndTimer = 20;
			setAlpha (0.5f);
		}
		
		// Twenty updates after the window expires, full opacity returns and the timer goes
		// negative, which allows jumps again.
		if((atkInvincibleEndTimer--) == 0) {
			setAlpha(1f);
		}
		
		shadow.storePos(transform.position);
		
		// Trace with HANG_TIME 20 and APPEAR_TIME 2: the next update gives 19 and shows the first
		// teleport frames, 15 shows the third, 2 reveals the ninja and attacks, and -3 starts the
		// fall.
		jumpTimer--;
		if(jumpTimer == HANG_TIME - 1) {
			teleportAnim.showNinja1();
			teleportAnim.showNinja2();
		} else if(jumpTimer == HANG_TIME - 5) {
			teleportAnim.showNinja3();	
		} else if(jumpTimer == APPEAR_TIME) {
			teleportAnim.gameObject.SetActive(false);
			showNinja();
		} else if(jumpTimer == -3) {
			jumpDown();
		}
	}

	protected override void onCollisionGrass () {
		// Landing from a ninja jump reports to the quest manager and restores walking speed before
		// the base landing logic runs.
		if(jump) {
			questManager.handleNinjaJump();
			speed.x = 0.04f;
		}

		base.onCollisionGrass();
	}
	
	void onCompleteAttack(tk2dSpriteAnimator arg1, tk2dSpriteAnimationClip arg2) {
		// Unhooking the handler makes it fire once per rising attack.
		anim.AnimationCompleted = null;
		anim.Play(jumpAnim);
		
		// The ninja falls from a fixed height, gets back the collider that doRisingAttack turned
		// off, and hides the slash.
		setY(2.06f);
		jumpDown();
		recoverTimer = 2;
		collider2D.enabled = true;
		onSlashComplete(null, null);
	}
	
	private void doRisingAttack() {
		base.doJump();
		
		teleportAnim.showNoShadow();
		
		shadow.hide();
		
		speed.x = 0;
		speed.y = 0;
		
		setY (1.28f);
		string riseAnim = "rising_attack";
		// A second press in the last five updates of the window, when weaponTimer is 0 to 4,
		// upgrades the clip to the super rising attack.
		if(weaponTimer >= 0 && weaponTimer <=4) {
			riseAnim = "super_rising_attack";
		}
		questManager.handleFoxSlash(riseAnim);
		anim.Play(riseAnim);
		anim.AnimationCompleted = onCompleteAttack;
		weapon.gameObject.SetActive(false);
		collider2D.enabled = false;
		doAttack();
	}
	
	void startNinjaJump() {
		// Any active fire shield is dropped before each teleport.
		hideFireShield();
		
		base.doJump();
		
		teleportAnim.show();
		
		speed.x = 0;
		speed.y = 0;
		// The renderer and collider stay off during the hang until showNinja turns them back on.
		anim.renderer.enabled = false;
		collider2D.enabled = false;
		shadow.hide();
		
		setY (transform.position.y + 1.6f);
		// A deltaSpd of 0 holds the ninja in the air; jumpDown restores 0.5.
		deltaSpd = 0;
		
		jumpOrder++;

		HANG_TIME = 20;
		APPEAR_TIME = 2;
		// These items hang longer and appear later. For example, 35 and 15 leave the ninja hidden
		// for 20 updates, against 18 by default.
		if(activeItem.id == FOXTAIL_SLASH || activeItem.id == KUSARI_KAMA ||
				activeItem.id == KUNAI_STORM || activeItem.id == PROTECTION_SCROLL) {
			HANG_TIME = 35;
			APPEAR_TIME = 15;
		} else if(activeItem.id == FIREFOX_SCROLL || activeItem.id == FOX_SLASH) {
			HANG_TIME = 30;
			APPEAR_TIME = 10;
		}
		jumpTimer = HANG_TIME;
	}
	
	void jumpDown() {
		direction.y = 1;
		deltaSpd = 0.5f;
		speed.y = 0;
		speed.x = 0.04f;
		shadow.show();
	}
	
	void showNinja() {
		jump = true;
		recoverTimer = 2;
		anim.renderer.enabled = true;
		collider2D.enabled = true;
		// The bomb was already thrown at jump start by startJump.
		if(activeItem.id != NINJA_BOMB) {
			doAttack ();
		}
	}
	
	void startJump() {
		if(activeItem.id == FOX_SLASH) {
			doRisingAttack();
		} else {
			startNinjaJump();
			
			attackAvailable = false;
			weapon.gameObject.SetActive(false);
			if(activeItem.id == NINJA_BOMB) {
				doAttack();
			}
		}
		// Setting -1 skips the expiry branch in onUpdate, which needs a value of 0, and makes the
		// next doJump draw the weapon again.
		weaponTimer = -1;
	}

	void onSlashComplete(tk2dSpriteAnimator arg1, tk2dSpriteAnimationClip arg2) {
		slash.GetComponent<tk2dSpriteAnimator>().AnimationCompleted = null;
		slash.gameObject.SetActive(false);
	}

	void doAttack() {
		// Slash items play a clip on the slash child instead of spawning projectiles, then return
		// early.
		if(activeItem.id == FOXTAIL_SLASH || activeItem.id == KUSARI_KAMA || activeItem.id == FOX_SLASH) {
			slash.gameObject.SetActive(true);
			string clip = "slash";
			if(activeItem.id == KUSARI_KAMA) {
				clip = "kusari";
			}
			slash.GetComponent<tk2dSpriteAnimator>().Play(clip);
			slash.gameObject.GetComponent<tk2dSpriteAnimator>().Resume();
			slash.GetComponent<tk2dSpriteAnimator>().AnimationCompleted = onSlashComplete;
			// For the fox slash, the slash is invisible and paused, and its 1.28 × 2.56 box
			// centered on the child acts as the hit area during the rising attack.
			slash.renderer.enabled = (activeItem.id != FOX_SLASH);

			if(activeItem.id == FOX_SLASH) {
				slash.gameObject.GetComponent<tk2dSpriteAnimator>().Pause();
				slash.GetComponent<BoxCollider2D>().center = Vector2.zero;
				slash.GetComponent<BoxCollider2D>().size = new Vector2(1.28f, 2.56f);
			}
			
			direction.y = 0;
			return;
		}		

		// Projectile count is 2 by default, 1 for the flame scroll, bomb and firefox scroll, and 3
		// for the kunai storm, whose kunai spawn 0, 0.3 and 0.6 below the ninja.
		int loopCount = 2;
		if(activeItem.id == FLAME_SCROLL || activeItem.id == NINJA_BOMB ||
				activeItem.id == FIREFOX_SCROLL) {
			loopCount = 1;
		}
		if(activeItem.id == KUNAI_STORM) {
			loopCount = 3;
		}

		for(int i = 0; i < loopCount; i++ ) {
			Vector3 pos = transform.position;
			pos.z -= 0.1f;
			if(activeItem.id == KUNAI_STORM) {
				pos.y -= 0.3f * i;
			}
			
			if(activeItem.id == NINJA_BOMB) {
				// Bombs spawn at a fixed height of 0.32, not at the ninja's height.
				pos.y = 0.32f;
			}

			Transform newShoot = Instantiate(shot, pos, Quaternion.identity) as Transform;
			newShoot.transform.parent = transform.parent;
			NinjaShotBehaviour shotbehaviour;

			switch(activeItem.id) {
			case StoreModel.EMPTY:
				shotbehaviour = newShoot.gameObject.AddComponent<ShuricenShotBehaviour>();
				// i = 0 gives (-1, -1) and i = 1 gives (1, -1): one shuriken heads down on each
				// side.
				shotbehaviour.direction = new Vector2(i*2-1, -1);
				break;
			case PROTECTION_SCROLL:
				shotbehaviour = newShoot.gameObject.AddComponent<KunaiStormBehaviour>();
				shotbehaviour.direction = new Vector2(i*2-1, -1);
				// The protection scroll also turns on the fire shield clip on the slash child,
				// placed at the player's z + 0.1. It stays on until hideFireShield.
				slash.gameObject.SetActive(true);
				slash.gameObject.GetComponent<tk2dSpriteAnimator>().Play("fire_shield");
				slash.gameObject.GetComponent<tk2dSpriteAnimator>().Resume();
				Vector3 spos = slash.transform.position;
				spos.z = transform.position.z + 0.1f;
				slash.transform.position = spos;
				slash.renderer.enabled = true;
				questManager.handleNinjaProtection(true);
				break;
			case SHURICEN_SPECIAL:
				shotbehaviour = newShoot.gameObject.AddComponent<ShuricenShotBehaviour>();
				// Aims along the facing from localScale.x: i = 0 goes down and forward (y -1), i =
				// 1 goes straight forward (y 0).
				shotbehaviour.direction = new Vector2(transform.localScale.x, i-1);
				break;
			case KUNAI_STORM:
				shotbehaviour = newShoot.gameObject.AddComponent<KunaiStormBehaviour>();
				shotbehaviour.direction = new Vector2(transform.localScale.x, -1);
				break;
			case NINJA_BOMB:
				shotbehaviour = newShoot.gameObject.AddComponent<NinjaBombBehaviour>();
				bombCount--;
				if(bombCount == 0) {
					// Every third to fifth bomb is flagged as a log, after which the countdown is
					// rerolled.
					bombCount = UnityEngine.Random.Range(3, 6);
					(shotbehaviour as NinjaBombBehaviour).isLog = true;
				}
				break;
			case FLAME_SCROLL:
				shotbehaviour = newShoot.gameObject.AddComponent<FlameScrollBehaviour>();
				shotbehaviour.direction = new Vector2(0, -1);
				break;
			case FIREFOX_SCROLL:
				shotbehaviour = newShoot.gameObject.AddComponent<FirefoxScrollBehaviour>();
				shotbehaviour.direction = new Vector2(0, -1);
				break;
			default:
				shotbehaviour = newShoot.gameObject.AddComponent<NinjaShotBehaviour>();
				break;
			}
			shotbehaviour.item = activeItem;
		}
	}
	
	public override void doJump() {
		// Input is ignored while paused, during the fade after the weapon window, or mid-jump.
		if(!Game.pause && atkInvincibleEndTimer < 0 && !jump) {
			jumpOrder++;
			// The first press draws the weapon for 30 updates with faster movement and arms the
			// attack. A second press while the window is open calls startJump.
			if((weaponTimer) < 0) {
				weapon.gameObject.SetActive(true);
				weaponTimer = 30;
				attackAvailable = true;
				speed.x = 0.08f;
				SoundManager.PlaySound(SoundManager.GameAudio.wizardWind);
			} else if(attackAvailable) {
				startJump();
			}
		}
	}
	
	public override void getDamage(GameObject _enemy) {
		if(jump) {
			// While jumping, a skull shot that touches the ninja has isHitPlayer cleared before
			// the base damage handling runs.
			SkullShotBehaviour skull = _enemy.GetComponent<SkullShotBehaviour>();
			if(skull) {
				skull.isHitPlayer = false;
			}
		}
		base.getDamage(_enemy);
	}
	
	protected override void completeDamageAniamtion(tk2dSpriteAnimator arg1, tk2dSpriteAnimationClip arg2) {
		// The base completion runs only while the ninja is not jumping.
		if(!jump) {				
			base.completeDamageAniamtion(arg1, arg2);
		}
	}

	public void hideFireShield() {
		if(activeItem.id == PROTECTION_SCROLL) {
			slash.gameObject.SetActive(false);
			questManager.handleNinjaProtection(false);
		}
	}
}

public class NinjaShadowManager {

	/// <summary>
	/// These are children of the player object, found by name and hidden when the manager is built.
	/// </summary>
	Transform shadow1, shadow2, shadow3;
	
	public NinjaShadowManager() {
		shadow1 = GameObject.Find(Game.player).transform.FindChild("shadow1");
		shadow1.gameObject.SetActive(false);
		shadow2 = GameObject.Find(Game.player).transform.FindChild("shadow2");
		shadow2.gameObject.SetActive(false);
		shadow3 = GameObject.Find(Game.player).transform.FindChild("shadow3");
		shadow3.gameObject.SetActive(false);
	}
			
	/// <summary>
	/// Shadow k (1–3) is enabled only when armorlevel ≥ k, with a delay of 15·k. For example, level
	/// 2 enables two shadows with delays 15 and 30.
	/// </summary>
	public void init(int armorlevel) {
		int delay = 15;
		if(armorlevel > 0) {
			shadow1.gameObject.SetActive(true);
			shadow1.gameObject.GetComponent<ShadowNinjaHandler>().setdelay(delay);
		}
		
		if(armorlevel > 1) {
			shadow2.gameObject.SetActive(true);
			shadow2.gameObject.GetComponent<ShadowNinjaHandler>().setdelay(delay*2);	
		}
		
		if(armorlevel > 2) {
			shadow3.gameObject.SetActive(true);
			shadow3.gameObject.GetComponent<ShadowNinjaHandler>().setdelay(delay*3);		
		}
	}

	public void storePos(Vector3 position) {
		// All three handlers receive every position, whatever the armor level.
		shadow1.gameObject.GetComponent<ShadowNinjaHandler>().storePos(position);
		shadow2.gameObject.GetComponent<ShadowNinjaHandler>().storePos(position);
		shadow3.gameObject.GetComponent<ShadowNinjaHandler>().storePos(position);
	}

	public void hide () {
		shadow1.gameObject.GetComponent<ShadowNinjaHandler>().visible(false);
		shadow2.gameObject.GetComponent<ShadowNinjaHandler>().visible(false);
		shadow3.gameObject.GetComponent<ShadowNinjaHandler>().visible(false);
	}
	
	public void show () {
		shadow1.gameObject.GetComponent<ShadowNinjaHandler>().visible(true);	
		shadow2.gameObject.GetComponent<ShadowNinjaHandler>().visible(true);	
		shadow3.gameObject.GetComponent<ShadowNinjaHandler>().visible(true);
		
		// The shadows restart at the player's position with z + 0.1, and their history is cleared,
		// so the trails start fresh from there.
		Vector3 shadowPosition = Game.playerControl().transform.position;
		shadowPosition.z += 0.1f;
		
		shadow1.position = shadowPosition;
		shadow2.position = shadowPosition;
		shadow3.position = shadowPosition;
		
		init(Game.playerControl().getArmorLevel());
		
		shadow1.gameObject.GetComponent<ShadowNinjaHandler>().prevPos.Clear();
		shadow2.gameObject.GetComponent<ShadowNinjaHandler>().prevPos.Clear();
		shadow3.gameObject.GetComponent<ShadowNinjaHandler>().prevPos.Clear();
	}
}
