/*
 * Drives the tamer player. Unmounted, a jump fires a dart that must recharge before the next one.
 * Landing on a tamable enemy while falling turns it into a mount, and the mount's animations,
 * weapon collider, recovery time and optional projectile replace the dart. onUpdate decrements
 * frame counters that act only on the frame they reach zero, which links doJump, hideWeapon and
 * the cooldown into one attack cycle. getDamage both starts mounting and drains mount health,
 * dismounting at zero, and the armor level decides which knockback or shield blast shows on
 * mounting and dismounting.
 */
using UnityEngine;

public class TamerControl : PlayerControl
{
	/// <summary>
	/// Stays empty for mounts that attack with the weapon collider; it is set to "shot_" plus the
	/// tag (and the level for couatl) for mounts that fire projectiles in doJump.
	/// </summary>
	string mountType = string.Empty;
	/// <summary>
	/// Hits the current mount can take; getDamage sets it to 3 on mounting and lowers it per hit,
	/// dismounting when it falls below 1.
	/// </summary>
	int mountHealth;
	/// <summary>
	/// Frames after hideWeapon before a mounted attack is allowed again; getDamage overwrites it
	/// per mount with values from 15 to 30.
	/// </summary>
	int MOUNT_RECOVERY_TIME = 30;
	/// <summary>
	/// Dart recharge in frames, shared by all instances because it is static; buy sets it to 120
	/// plus 15 per item id above 40, so NET (41) gives 135 and BOLA (43) gives 165.
	/// </summary>
	public static int RECOVERY_WEAPON = 120;
	/// <summary>
	/// Counts down while unmounted: reaching 0 shows the "attack" idle clip, and any negative value
	/// lets doJump fire. Starting at 1 makes the dart ready after the first frame.
	/// </summary>
	int shotReadyTimer = 1;
	bool atkAvailable = true;
	/// <summary>
	/// Starting at -1 keeps these counters below zero, so onUpdate's equal-to-zero checks stay
	/// silent until a real value is set.
	/// </summary>
	int atkTimer = -1;
	int cooldownTimer = -1;
	int knockbackTimer = -1;
	
	EnemyBehaviour closest;
	public bool mounted;
	/// <summary>
	/// Cooldown for mount projectiles, decremented every frame; doJump fires only while it is
	/// negative.
	/// </summary>
	int nextShotTimer = 0;
	
	/// <summary>
	/// The player's "knockback" child, shown with its collider enabled for the armor-level-1 blast.
	/// </summary>
	Transform knockback;

	
	public const int DART = -4;
	public const int NET = 41;
	public const int GAS = 42;
	public const int BOLA = 43;
		
	public override void onStart ()
	{
		base.onStart();					
		weapon.gameObject.SetActive(false);
		
		// A preselected weapon maps to store id customWeapon+40 and is bought unless the store
		// already marks it SOLD.
		if(Game.customWeapon>0){						
			if(GameModel.GetInstance().store.getItemById(Game.customWeapon+40).id != StoreModel.SOLD){					
				buy(GameModel.GetInstance().store.getItemById(Game.customWeapon+40));
			}				
		}
		
		knockback = GameObject.Find(Game.player).transform.FindChild("knockback");	
		// getSlayinModifier subtracts 0.5 from this while mounted, giving 0.3.
		slayinTimerModifier = 0.8f;		
		
		armorlevel = 0;

	}			
	
	public override float getSlayinModifier ()
	{
		if(mounted){
			return slayinTimerModifier - 0.5f;
		}else{
			return base.getSlayinModifier ();
		}
	}	
	public override void onUpdate ()
	{				
		base.onUpdate();		
		// Each counter drops every frame and acts only on the frame it equals 0, then keeps
		// falling below 0. knockbackTimer 2 from showMountAttack hides the knockback two frames
		// later.
		if((knockbackTimer -= 1) == 0){
			knockback.renderer.enabled = false;
			knockback.collider2D.enabled = false;
		}
		
		nextShotTimer --;
		// hideWeapon sets cooldownTimer. At 0 the translucency ends and mounted attacks unlock
		// again, and at MOUNT_RECOVERY_TIME - 2 (two frames into the cooldown) the knockback is
		// hidden too.
		if((cooldownTimer-= 1) == 0){
			setAlpha(1);
			atkAvailable = true;
		}else if(cooldownTimer == MOUNT_RECOVERY_TIME -2){			
			knockback.renderer.enabled = false;
			knockback.collider2D.enabled = false;
		}
		
		// atkTimer 30 from doJump ends the mount attack and starts the cooldown.
		if((atkTimer-= 1) == 0){
			hideWeapon();
		}
		
		if(!mounted){			
			if((shotReadyTimer -= 1) == 0){
				idleAnim = "attack";
				anim.Play(idleAnim);								
			}
		}
				
	}
	
	public override void buy (Item item)
	{
		base.buy (item);		
		
		// Meat is handled only by the base class and armor goes to buyArmor; only the remaining
		// items become the active weapon.
		if(item.id==StoreModel.MEAT){
			return;
		}else if(item.isArmor()){
			buyArmor(item);		
			return;			
		}
		
		activeItem = item;
				
		RECOVERY_WEAPON = 120 + ((item.id-40)*15);
	}
	
	/// <summary>
	/// Records the item and raises the level without calling the base. showMountAttack and the
	/// dismount in getDamage read this level: 1 gives the knockback, above 2 a dismount blast, 4 a
	/// dismount attack.
	/// </summary>
	public override void buyArmor (Item item)
	{
		armorItem = item;
		armorlevel ++;		
	}
	
	/// <summary>
	/// Ends a mount attack: the weapon is hidden, the idle clip returns and the player is drawn at
	/// half alpha until cooldownTimer unlocks the next attack in onUpdate.
	/// </summary>
	void hideWeapon(){				
		weapon.gameObject.SetActive(false);
        anim.Play(idleAnim);		
		setAlpha(0.5f);
		cooldownTimer = MOUNT_RECOVERY_TIME;
	}
	
	/// <summary>
	/// Animation-event handler that doJump hooks for melee mounts; it unhooks itself first, so it
	/// runs once per attack.
	/// </summary>
	void onAttackComplete(tk2dSpriteAnimator arg1, tk2dSpriteAnimationClip arg2, int arg3){
		anim.AnimationEventTriggered = null;		
		
		if(weapon.name.IndexOf("e_nightmare")>-1){
			//reset nightmare
			speed.x = 0.04f;
			hideWeapon();			
		}
		// The slime4 mount keeps its weapon on and only shrinks the collider enlarged in doJump
		// back on event frame 4; other mounts toggle the weapon on each event.
		if(weapon.name.IndexOf("e_slime4") >-1){		   
		 	if(arg3 == 4){		
				setWeaponCollinder(new Vector2(0.946f, 0.605f), new Vector2(0.829f, 0.161f));		    
		 	}
		}else{
			weapon.gameObject.SetActive(!weapon.gameObject.activeSelf);
		}
	}
	
	public override void doJump ()
	{
		if(!Game.pause){
			// Mounted, a jump is the mount's attack, gated by atkAvailable, which stays false
			// until cooldownTimer reaches 0.
			if(mounted){				
				if(atkAvailable){
					atkAvailable = false;
					anim.Play(jumpAnim);
					if(mountType!=string.Empty){
						// Projectile mounts also need nextShotTimer below 0: 40 frames, or 65 for
						// zombie. The ghost fires when its attack clip completes and the others
						// fire at once. atkAvailable and atkTimer are spent even when the shot is
						// still cooling down.
						if(nextShotTimer<0){
							nextShotTimer = 40;
							if(mountType.IndexOf("e_zombie")!=-1){
								nextShotTimer = 65;
							}							
							if(mountType.IndexOf("e_ghost")!=-1){
								anim.AnimationCompleted = doMountShot;
							}else{														
								doMountShot(null,null);
							}
						}
					}else{
						
						if(weapon.name.IndexOf("e_nightmare")>-1){
							// The nightmare mount doubles horizontal speed for the charge, and
							// onAttackComplete resets it to 0.04; slime4 gets a taller collider
							// for the attack.
							speed.x = 0.08f;	
						}else if(weapon.name.IndexOf("e_slime4") >-1){							
							setWeaponCollinder(new Vector2(0.948f, 1.400f), new Vector2(0.830f, 0.4045f));
						}
						weapon.gameObject.SetActive(true);
						anim.AnimationEventTriggered = onAttackComplete;
					}
					atkTimer = 30;
				}
			}else{
				// Unmounted, the dart fires only when recharged and from the ground; a normal jump
				// at speed 8.5 follows either way.
				if(shotReadyTimer < 0 && !jump){
					doShot();				
				}
				jumpspeed = 8.5f;
				base.doJump ();
			}
		}
	}
	
	/// <summary>
	/// Restarts the recharge and sets idle back to "walk", so the ready clip disappears. The dart
	/// spawns 0.2 units ahead on the facing side (the sign of localScale.x) and is parented to the
	/// player's parent, so it moves on its own.
	/// </summary>
	void doShot(){				
		shotReadyTimer = RECOVERY_WEAPON;			
		idleAnim = "walk";
		anim.Play (idleAnim);
		Vector3 shotpos = transform.position;		
		shotpos.x += 0.2f * transform.localScale.x;									
							
		Transform shoted = Instantiate (shot, shotpos, Quaternion.identity) as Transform;
		shoted.transform.parent = transform.parent;	
		
		TamerWeaponBehaviour dart = shoted.gameObject.GetComponent<TamerWeaponBehaviour>();
		dart.speed = new Vector2(4,0);
		dart.direction.x = transform.localScale.x;		
		SoundManager.PlaySound (SoundManager.GameAudio.coinLgPickup);		
		
		
	}
	
	/// <summary>
	/// Serves both as the ghost's AnimationCompleted callback and as a direct call with nulls; only
	/// the callback case unhooks itself. It reuses the dart prefab but swaps its
	/// TamerWeaponBehaviour for a TamerProjectileBehaviour typed by mountType, and Destroy removes
	/// the old component at the end of the frame.
	/// </summary>
	void doMountShot(tk2dSpriteAnimator arg1, tk2dSpriteAnimationClip arg2){
		if(arg1 != null) arg1.AnimationCompleted = null;
		Vector3 shotpos = transform.position;						
							
		Transform shoted = Instantiate (shot, shotpos, Quaternion.identity) as Transform;
		shoted.transform.parent = transform.parent;	
		Object.Destroy(shoted.GetComponent<TamerWeaponBehaviour>());		
		TamerProjectileBehaviour projectile = shoted.gameObject.AddComponent<TamerProjectileBehaviour>();				
		projectile.direction.x = transform.localScale.x;		
		projectile.type = mountType;
		
	}
	
	void setWeaponCollinder(Vector2 size, Vector2 center){
		BoxCollider2D weaponCollider = weapon.GetComponent<BoxCollider2D>();
		weaponCollider.size = size;
		weaponCollider.center = center;
	}
	
	public override void getDamage (GameObject _enemy)
	{
		EnemyBehaviour enemyScript = _enemy.GetComponent<EnemyBehaviour>();
		
		// Touching a mountable enemy while airborne is a mount attempt. It succeeds only for
		// tamable tags while falling (speed.y below 0); contact while rising or with an untamable
		// enemy does nothing.
		if(enemyScript && enemyScript.mount && jump){	//mounting
			if(EnemyStatic.isTamable(_enemy.tag) && speed.y < 0){				
				SoundManager.PlaySound(SoundManager.GameAudio.fameBlip);
				setWeaponCollinder(new Vector2(0.946f, 0.605f), new Vector2(0.829f, 0.161f));
				// Cleared first so a previous projectile mount does not carry its shot into a
				// melee mount.
				mountType = string.Empty;
				string level;
				// The group name prefixes the mount's clips: "mount_" + tag + level + "_" followed
				// by "walk", "hit" or "attack".
				string groupname = "mount_" + _enemy.tag;
				if(_enemy.tag==EnemyStatic.SLIME || _enemy.tag == EnemyStatic.SLIME4){
					string tempLvl = (enemyScript as SlimeBehaviour).lvl;
						if(tempLvl != "4"){
							groupname += tempLvl;	
						}					
						mountHealth = 3;										
						
						// Recovery after each attack is 20 frames for a base slime, 16 for level 2
						// and 15 for levels 3 and 4; level "4" is also left out of the clip name.
						if(tempLvl == ""){
							MOUNT_RECOVERY_TIME = 20;
						}else if(tempLvl == "2"){
							MOUNT_RECOVERY_TIME = 16;
						}else if(tempLvl == "3" || tempLvl == "4"){
							MOUNT_RECOVERY_TIME = 15;
						}														
						if(tempLvl == "4"){
							setWeaponCollinder(new Vector2(0.948f, 1.4f), new Vector2(0.829f, 0.4045f));
						}					
				}else if(_enemy.tag==EnemyStatic.SPOOKY){
					level = (enemyScript as SpookyBehaviour).lvl;
						groupname += level;
						mountHealth = 3;						
						if(level=="2"){
							setWeaponCollinder(new Vector2(1.578f, 2.375f), new Vector2(0.070f, 0.464f));
							MOUNT_RECOVERY_TIME = 20;						
						}else{					
							setWeaponCollinder(new Vector2(1.584f, 1.613f), new Vector2(-0.059f, 0.060f));		
							MOUNT_RECOVERY_TIME = 30;
						}							
				}else if(_enemy.tag == EnemyStatic.COUATL){
					level = (enemyScript as CouatlBehaviour).lvl;
						groupname += level;
						mountHealth = 3;						
						mountType = "shot_" + _enemy.tag + level;						
						MOUNT_RECOVERY_TIME = 20;
						
				}else if(_enemy.tag == EnemyStatic.GHOST){															
						mountHealth = 3;						
						mountType = "shot_" + _enemy.tag;						
						MOUNT_RECOVERY_TIME = 26;						
				}else if(_enemy.tag == EnemyStatic.NIGHTMARE){
						mountHealth = 3;
						MOUNT_RECOVERY_TIME = 20;	
						setWeaponCollinder(new Vector2(0.946f, 0.781f), new Vector2(0.112f, 0.093f));
				}else if(_enemy.tag == EnemyStatic.ZOMBIE){						
						mountHealth = 3;
						mountType = "shot_" + _enemy.tag;
						MOUNT_RECOVERY_TIME = 15;
				}
				
				groupname += "_";
				// The tamed enemy leaves play and the enemy count.
				Destroy(enemyScript.gameObject);
				EnemyManager.Instance.decreaseEnemy();
				EffectsContainer.Instance.jump_arrow.gameObject.SetActive(false);
				
								
				idleAnim = groupname + "walk";
				hitAnim = groupname + "hit";
				jumpAnim = groupname + "attack";					
				
				anim.Play(idleAnim);
				mounted = true;								
							
				// The name gets a unique suffix from Game.nameCounter; doJump and onAttackComplete
				// detect mount kinds by substrings of this name.
				weapon.name = groupname + "_" + Game.nameCounter++;
				
				SendMessageUpwards("showMountHealth",mountHealth);
				questManager.handleMount(groupname);
				if(armorlevel>0){
					showMountAttack();
				}
				
				// Cancels the jump and snaps onto the ground at y 0.32; recoverTimer 50 must run
				// below 0 before getDamage counts another hit.
				direction.y = 0;
				jump = false;
				setY(0.32f);
				
				recoverTimer = 50;	
			}
			
		}else{			
			// Hits count only when recoverTimer is negative. Mounted, hits during an attack
			// (atkTimer not yet below 0) are ignored; otherwise the mount loses one point.
			if(recoverTimer<0){
				if(mounted){
					if(atkTimer<0){						
						mountHealth--;
						
						SendMessageUpwards("showMountHealth",mountHealth);
						if(mountHealth<1){
							idleAnim = "walk";
							hitAnim = "hit";
							jumpAnim = "attack";
							// At armor level 4 dismounting becomes an attack: the weapon stays
							// active with a small collider, and shotReadyTimer 1000 blocks darts
							// until onCollisionGrass resets it on landing.
							if(armorlevel == 4){
								jumpAnim = "attack_dismount";	
								weapon.name = jumpAnim;
								shotReadyTimer = 1000;
								weapon.gameObject.SetActive(true);
								setWeaponCollinder(new Vector2(0.640f, 0.640f), new Vector2(-0.040f, -0.060f));
							}else{
								anim.Play(idleAnim);
								shotReadyTimer =1;
							}
							mounted = false;
							
							jumpspeed = 7f;
							// Dismounts with a smaller jump of 7. Above armor level 2 the shield
							// blast also fires and takes a unique dismount name, because mounted
							// is already false.
							base.doJump();		
							
							if(armorlevel > 2){
								showMountAttack();	
							}
							
							questManager.tamerDismount();
						}else{							
							anim.Play(hitAnim);	
						  	anim.AnimationCompleted = completeDamageAniamtion;
						}
						
						recoverTimer = 50;							
						
						SoundManager.PlaySound(SoundManager.GameAudio.playerHurt);	
					}
				}else if(enemyScript == null){
					base.getDamage(_enemy);
				}else if(!enemyScript.mount){
					base.getDamage(_enemy);	
				}

			}
		}
				
	}	
	
	protected override void onCollisionGrass ()
	{
		base.onCollisionGrass ();
		
		// Landing ends the armor-4 dismount attack: normal attack clip, dart ready after the next
		// frame, weapon hidden.
		if(jumpAnim == "attack_dismount"){
			jumpAnim = "attack";								
			shotReadyTimer = 1;
			weapon.gameObject.SetActive(false);			
		}
	}
	
	public void	hideMount(){
			questManager.handleStuntEnemy();
	}
	
	/// <summary>
	/// Armor level 1 shows the knockback for two frames, hidden by onUpdate via knockbackTimer.
	/// Higher levels play the shared tamer_mount_hit effect at the player's x and ground level y 0.
	/// </summary>
	void showMountAttack(){				
		if(armorlevel == 1){
			knockback.renderer.enabled = true;
			knockback.collider2D.enabled = true;
			knockbackTimer = 2;
		}else{
			Transform shieldAttack = EffectsContainer.Instance.tamer_mount_hit;
			shieldAttack.gameObject.SetActive(true);
			
			Vector3 pos = transform.position;	
			if(!mounted){			
				shieldAttack.name = "dismountattack" + Game.nameCounter++;				
			}else{
				shieldAttack.name = "tamer_mount_hit";				
			}
			pos.y = 0;
			shieldAttack.position = pos;
			
			shieldAttack.GetComponent<tk2dSpriteAnimator>().Play("tamer_mount_hit");
		}
	}
}
