/*
 * Drives the wizard player, whose jump swings a wind attack and, if a spell has charged, also
 * launches the bought spell. Buying a spell sets its charge time, swing length, invincibility
 * window, wind clip and gold luck. onUpdate counts weaponTimer down through the swing and cooldown
 * and counts charge_time down to the ready state. spellcount tracks live spell shots, so charging
 * restarts only once they are gone. Armor shortens charging, and level 4 adds two orbiting flames,
 * armored clips and extra life.
 */
using UnityEngine;

public class WizardControl : PlayerControl
{
	/// <summary>
	/// Spell ids match store item ids; a preselected customWeapon n maps to id n+10.
	/// </summary>
	public const int SPELL_FIRE = 11;
	public const int SPELL_DANCING_FLAME = 12;
	public const int SPELL_FIRE_COLUMN =13;
	public const int SPELL_ICE = 14;
	public const int SPELL_ICE_STORM =15;
	public const int SPELL_LIGHT_BALL = 16;
	public const int SPELL_CHAIN_LIGHT = 17;
	public const int SPELL_WHISPER = 18;
	public const int SPELL_RUIN = 19;	
	
	/// <summary>
	/// Item id of the bought spell; EMPTY and SPELL_DANCING_FLAME never charge.
	/// </summary>
	int current_spell = StoreModel.EMPTY;
	
	/// <summary>
	/// Frames left until the spell is ready, counted down in onUpdate only while canCharge holds.
	/// </summary>
	int charge_time = 10;
	bool canCharge = false;
	/// <summary>
	/// Suffix of the "wind" clip the weapon plays on each swing.
	/// </summary>
	int  wind = 1;	
	/// <summary>
	/// While weaponTimer is at or above this value the wizard ignores hits; reaching it ends the
	/// swing and starts the cooldown.
	/// </summary>
	int ATK_INVINCIBLE_END = 25;
	int CHARGE_TIME = 80;
	/// <summary>
	/// Frames of swing plus cooldown that doJump loads into weaponTimer.
	/// </summary>
	int ATK_LENGHT = 60;
	
	Transform spell;
	bool spellReady = false;
	
	tk2dSpriteAnimator spellAnim;
	
	Transform knockback;
	
	/// <summary>
	/// Count of spell shots spawned by doShot that destoySpell has not yet counted off.
	/// </summary>
	public int spellcount = 0;
	
	public Transform freeze_effect;
	
	public override void onStart ()
	{
		base.onStart();
		top = 3;
		weapon.gameObject.SetActive(false);		
		
		spell = GameObject.Find(Game.player).transform.FindChild("spell");
		spell.renderer.enabled = false;		
		spellAnim = spell.gameObject.GetComponent<tk2dSpriteAnimator>();
		
		knockback = GameObject.Find(Game.player).transform.FindChild("knockback");
		
		if(Game.customWeapon>0){						
			if(GameModel.GetInstance().store.getItemById(Game.customWeapon+10).id != StoreModel.SOLD){					
				buy(GameModel.GetInstance().store.getItemById(Game.customWeapon+10));
			}				
		}				
		
		hideKnockback(null, null);
		
		slayinTimerModifier = 0.3f;
	}	

	public override void buy (Item item)
	{
		base.buy (item);		
		
		if(item.id==StoreModel.MEAT){
			return;
		}else if(item.isArmor()){
			buyArmor(item);		
			return;			
		}
		
		// Changing spells destroys the orbiting flames and the moving spell kinds;
		// removeProjectiles leaves fire column, chain light and ruin shots in place.
		removeDancingFlame();
		removeProjectiles();		
		
		activeItem = item;
		
		current_spell = item.id;
		if(current_spell == SPELL_DANCING_FLAME){
			addDancingFlame(0);
		}		
		// Gold luck is reset, then set per spell; dancing flame keeps the previous CHARGE_TIME
		// because it never charges.
		player.goldLuck = 0;
		switch(current_spell){
		case SPELL_FIRE:
			wind = 2;
			ATK_LENGHT = 60;
			ATK_INVINCIBLE_END = 25;
			CHARGE_TIME = 80;
			break;
		case SPELL_DANCING_FLAME:
			ATK_LENGHT = 60;
			ATK_INVINCIBLE_END = 30;
			player.goldLuck = 2;		
			wind = 2;						
			break;
		case SPELL_FIRE_COLUMN:
			wind = 2;
			ATK_LENGHT = 60;		
			ATK_INVINCIBLE_END = 30;
			CHARGE_TIME = 125;
			break;
		case SPELL_ICE:
			wind = 3;
			player.goldLuck = 1;
			ATK_LENGHT = 60;	
			ATK_INVINCIBLE_END = 30;
			CHARGE_TIME = 100;
			break;
		case SPELL_ICE_STORM:
			wind = 3;
			player.goldLuck = 1;
			ATK_LENGHT = 60;	
			ATK_INVINCIBLE_END = 30;
			CHARGE_TIME = 120;
			break;
		case SPELL_LIGHT_BALL:
			wind = 4;
			player.goldLuck = 1;
			ATK_LENGHT = 65;	
			ATK_INVINCIBLE_END = 35;
			CHARGE_TIME = 100;
			break;
		case SPELL_CHAIN_LIGHT:
			wind = 4;
			player.goldLuck = 1;
			ATK_LENGHT = 65;	
			ATK_INVINCIBLE_END = 35;
			CHARGE_TIME = 150;
			break;
		case SPELL_WHISPER:
			wind = 1;
			player.goldLuck = 1;
			ATK_LENGHT = 65;
			ATK_INVINCIBLE_END = 35;
			CHARGE_TIME = 100;
			break;
		case SPELL_RUIN:
			wind = 5;
			player.goldLuck = 2;
			ATK_LENGHT = 75;
			ATK_INVINCIBLE_END = 35;
			CHARGE_TIME = 125;
			break;
		}
		
		// Armor cuts 10 frames per level, counting at most 3 levels: ice storm's 120 becomes 100
		// at armor 2 and 90 at armor 5.
		charge_time = CHARGE_TIME - (10 * Mathf.Min(armorlevel,3));		
		charge();
		weapon.gameObject.SetActive(false);
		anim.renderer.enabled = true;	
		hideKnockback(null,null);
		// Cancels any swing, so the next jump can attack at once.
		weaponTimer = -1;
	}	
	
	public override void buyArmor(Item item){					
		armorItem = item;
		armorlevel ++;
		
		// Level 4 switches to the walk_4 and jump_4 clips, calls the base, adds flames at 0 and
		// 180 degrees and grants 100 armor life.
		if(armorlevel ==4){
			idleAnim = "walk_" + armorlevel;
			jumpAnim = "jump_" + armorlevel;										
			base.buyArmor(item);		
			addDancingFlame(0);
			addDancingFlame(180);
			
			armorLife = 100;
			addLife(100);			
			FindObjectOfType<GuiView>().updateBar(armorLife,"lifebar_armor_lvl01");
		}		
		anim.Play(idleAnim);
	}
	
	/// <summary>
	/// Matches by type, so it removes the spell's own flame as well as the armor flames.
	/// </summary>
	void removeDancingFlame(){
		SpellShotBehaviour[] shots = (SpellShotBehaviour[])FindObjectsOfType(typeof(SpellShotBehaviour));
		foreach(SpellShotBehaviour shot in shots){			
			if(shot.type == SPELL_DANCING_FLAME){
				Destroy(shot.gameObject);
			}
		}
	}
	
	static void removeProjectiles ()
	{
		SpellShotBehaviour[] shots = (SpellShotBehaviour[]) FindObjectsOfType(typeof(SpellShotBehaviour));
		foreach(SpellShotBehaviour shot in shots){					
			switch(shot.type){
				case SPELL_FIRE:
				case SPELL_ICE:
				case SPELL_ICE_STORM:			
				case SPELL_LIGHT_BALL:
				case SPELL_WHISPER:
					Destroy(shot.gameObject);
					break;	
			}					
		}
	}
	
	/// <summary>
	/// Losing armor drops level 4 to 3, restores the plain clips and removes every dancing flame.
	/// </summary>
	protected override void loseArmor ()
	{
		armorlevel = 3;
		idleAnim = "walk";
		jumpAnim = "jump";
		removeDancingFlame(); 
	}
	
	void addDancingFlame(float angle){		
		Transform shoted = Instantiate (shot, transform.position, Quaternion.identity) as Transform;
		SpellShotBehaviour shotScript = shoted.gameObject.GetComponent<SpellShotBehaviour>();
		shotScript.type = SPELL_DANCING_FLAME;
		shotScript.angle = angle;
		// Parented to the player so the flame follows it, unlike doShot's shots, which go to the
		// player's parent.
		shoted.transform.parent = transform;
	}
	
	
	/// <summary>
	/// Restarts charging only when the last live shot is gone and the invincible part of the swing
	/// is over; if shots end earlier, onUpdate charges at the ATK_INVINCIBLE_END tick instead.
	/// </summary>
	public void destoySpell(){
		spellcount--;
		if(spellcount == 0 && weaponTimer <= ATK_INVINCIBLE_END){								
			charge();						
		}			
	}
	
	void charge ()
	{
		// canCharge is set for every spell, but onUpdate counts down only for charging spells; for
		// EMPTY and dancing flame the overlay just stays hidden.
		if(current_spell != SPELL_DANCING_FLAME && current_spell != StoreModel.EMPTY){
			spellAnim.Play("charge2");
			spell.renderer.enabled= true;
		}else{
			spell.renderer.enabled = false;
		}
		canCharge = true;		
		
	}
	
	void hideKnockback(tk2dSpriteAnimator arg1, tk2dSpriteAnimationClip arg2){
		knockback.renderer.enabled = false;
		knockback.collider2D.enabled = false;		
	}
	
	/// <summary>
	/// Starts the post-swing phase: half alpha and a visible knockback, which hides itself when its
	/// clip completes.
	/// </summary>
	void coolDown(){
		setAlpha(0.5f);							
		knockback.renderer.enabled = true;
		knockback.collider2D.enabled = true;
		knockback.GetComponent<tk2dSpriteAnimator>().Play();				
		knockback.GetComponent<tk2dSpriteAnimator>().AnimationCompleted = hideKnockback;						
	}
	
	public override void onUpdate ()
	{
		base.onUpdate();
		// With ATK_LENGHT 60 and ATK_INVINCIBLE_END 25, hits are ignored while the timer is 25 or
		// more. At 25 the weapon hides and the cooldown starts, at 0 full alpha returns, and below
		// 0 doJump may swing again.
		if((weaponTimer-= 1) == ATK_INVINCIBLE_END){				
			weapon.gameObject.SetActive(false);
			anim.renderer.enabled = true;					
			
			if(spellcount == 0){				
				charge();				
			}																	
			coolDown();															
		}else if(weaponTimer == 0){
			setAlpha(1);
		}
		
	  if(current_spell != StoreModel.EMPTY && current_spell != SPELL_DANCING_FLAME && canCharge){
		charge_time --;
		GuiView gui = FindObjectOfType(typeof(GuiView)) as GuiView;
		if(gui){
			gui.debugLog("Charge time: " + charge_time);
		}
		  // Fires once at 0: plays the spell's attackready clip and marks it ready for the next
		  // jump.
		  if(charge_time == 0){
			spellAnim.Play("attackready_" + current_spell );
			spellReady = true;
			canCharge = false;	 
		  }		  		
		}
	}	
	
	public override void doJump ()
	{
		if(!Game.pause){
			// A swing needs the weapon inactive and the previous cooldown finished (weaponTimer
			// below 0).
			if(!weapon.gameObject.activeSelf && weaponTimer < 0 ){
				anim.renderer.enabled = false;
				weapon.gameObject.SetActive(true);
				weapon.name = "weapon" + Game.nameCounter++;	
				weaponTimer = ATK_LENGHT;
				
				tk2dSpriteAnimator weaponAnim = weapon.GetComponent<tk2dSpriteAnimator>();
				weaponAnim.Play("wind" + wind);
				weaponAnim.Resume();
				
				// Every swing restarts charging from scratch; canCharge stays off until charge()
				// runs after the swing or after its shots end.
				charge_time = CHARGE_TIME - (10 * Mathf.Min(armorlevel,3));
				canCharge = false;
				if(spellReady && current_spell != SPELL_DANCING_FLAME){
					doShot();						
				}
				spell.renderer.enabled = false;
				spellReady = false;		
				
				SoundManager.PlaySound(SoundManager.GameAudio.wizardWind);
			}
		}
	}
	
	/// <summary>
	/// Ruin spawns 2 shots, ice storm 3 and every other spell 1. Each shot adds to spellcount,
	/// starts 0.08 up and 0.16 behind on the facing side, and is mirrored to the player's facing.
	/// </summary>
	void doShot(){
		int length = 1;
		if(current_spell == SPELL_RUIN){
			length = 2;
		}
		if(current_spell == SPELL_ICE_STORM){
			length = 3;
		}
		for(int i=0;i<length;i++){				
			spellcount ++;
			Vector3 shotpos = transform.position;
			shotpos.y += 0.08f;
			shotpos.x -= 0.16f * transform.localScale.x;
						
			Transform shoted = Instantiate (shot, shotpos, Quaternion.identity) as Transform;
			SpellShotBehaviour shotScript = shoted.gameObject.GetComponent<SpellShotBehaviour>();	
			shotScript.type = current_spell;	
			shoted.transform.parent = transform.parent;
			
			Vector3 scale = shoted.transform.localScale;
			scale.x = transform.localScale.x;
			shoted.transform.localScale = scale;
			// Fire column, chain light and ruin get zero direction and speed (facing, i), and
			// ruin's second shot also gets direction.y 1. Moving spells go forward, the second
			// shot backward and the third straight up, so ice storm fires forward, back and up.
			if(current_spell == SPELL_FIRE_COLUMN || current_spell == SPELL_CHAIN_LIGHT || current_spell == SPELL_RUIN ){				
				shotScript.direction.x = 0;
				shotScript.direction.y = 0;				
				if(current_spell == SPELL_RUIN){
					shotScript.direction.y = i;
				}
				shotScript.speed = new Vector2(transform.localScale.x, i);				
			}else{	
				shotScript.direction.x = transform.localScale.x;	
				shotScript.direction.y = 0;
				if(i==1){
					shotScript.direction.x = shotScript.direction.x * -1;
				}
				if(i==2){
					shotScript.direction.x = 0;	
					shotScript.direction.y = 1;
				}			
			}	
			
		}
		// Whisper freezes every enemy present under one shared defeatBy name and plays the freeze
		// effect, which hides itself when its clip completes.
		if(current_spell == SPELL_WHISPER){
			EnemyBehaviour[] enemies = (EnemyBehaviour[])GameObject.FindObjectsOfType(typeof(EnemyBehaviour));
			string shotName = "weapon" + Game.nameCounter ++;
			foreach(EnemyBehaviour freezedEnemy in enemies){				
				freezedEnemy.defeatBy = shotName;
				freezedEnemy.affectedSpell = SPELL_WHISPER;
				freezedEnemy.froze();
			}
			freeze_effect.gameObject.SetActive(true);
			freeze_effect.gameObject.GetComponent<tk2dSpriteAnimator>().Play();
			freeze_effect.gameObject.GetComponent<tk2dSpriteAnimator>().AnimationCompleted = onCompleteFreeze;
			
		}		
	}
	
	void onCompleteFreeze(tk2dSpriteAnimator arg1, tk2dSpriteAnimationClip arg2){
		freeze_effect.gameObject.SetActive(false);
	}
	
	public override void getDamage (GameObject _enemy)
	{		
		// During the invincible swing or while the knockback shows, the hit is ignored and the
		// isHitPlayer flag of each hitter kind is cleared.
		if(weaponTimer >= ATK_INVINCIBLE_END || knockback.renderer.enabled){			
			EnemyBehaviour enemyScript = _enemy.GetComponent<EnemyBehaviour>();
			if(enemyScript){
				enemyScript.isHitPlayer = false;
			}
			SkullShotBehaviour skullScript = _enemy.GetComponent<SkullShotBehaviour>();
			if(skullScript){
				skullScript.isHitPlayer = false;
			}
			FireballShotBehaviour fireballScript = _enemy.GetComponent<FireballShotBehaviour>();
			if(fireballScript){
				fireballScript.isHitPlayer = false;
			}	
			TentonBehaviour tentonScript = _enemy.GetComponent<TentonBehaviour>();
			if(tentonScript){
				tentonScript.isHitPlayer = false;
			}
		}else{
			base.getDamage (_enemy);
		}
	}

	public override void addLifeFromGold (int type){
		// Above armor 3 only GOLD coins heal, by 2, and the base gain is skipped; at exactly armor
		// 3 the base gain gets 2 extra life, logged to the GUI.
		if(armorlevel > 3){
			if(type == CoinBehaviour.GOLD){
				addLife(2);
			}
		}else{
			base.addLifeFromGold (type);
			if(armorlevel == 3){
				addLife(2);
				GuiView gui = FindObjectOfType(typeof(GuiView)) as GuiView;
				gui.lifeLog("wizard armor", 2);
			}
		}
	}		
}
