/*
 * Runs the archer's slide-and-shoot cycle on top of PlayerControl. A jump starts a slide, and a
 * second jump during the slide fires the equipped arrow type. weaponTimer counts down once per
 * onUpdate: the slide starts at 60, cooldown begins at coolDownTime, and normal walking resumes at
 * 0. buy and setSlideItems keep the bow sprites, the frame and the flame overlay in step with
 * activeItem. onStart must run first, because every other method uses the bow, spark and
 * bow_angled transforms it looks up.
 */
using UnityEngine;

public class ArcherControl : PlayerControl {
	
	public bool firstShoot = false;
	
	private Transform bow;
	private Transform spark;
	private Transform bow_angled;
	/// <summary>
	/// Set when a slide starts and cleared by the first shot, so each slide allows one volley.
	/// </summary>
	private bool shotAvailable = false;
	/// <summary>
	/// Incremented by doShot so each cluster arrow in one volley gets its own order: 0, 1 and then
	/// 2.
	/// </summary>
	private int clusterOrder;

	public const int ARROW= 31;
	public const int STURDY_ARROW= 32;
	public const int FLAME_ARROW= 33;
	public const int BOUNCE_ARROW= 34;
	public const int FEATHERS_ARROW= 35;
	public const int LIGHT_ARROW= 36;
	public const int TRAP_ARROW= 37;
	public const int WAVE_ARROW= 38;
	public const int CLUSTER_ARROW= 39;

	/// <summary>
	/// A slide starts only while this and weaponTimer are both negative.
	/// </summary>
	private int atkInvisibleEndTimer = -1;
	/// <summary>
	/// Value of weaponTimer at which the slide ends and cooldown starts; a shot lowers it to end
	/// the slide early.
	/// </summary>
	private int coolDownTime =30;

	public override void onStart(){
		base.onStart();
		weapon.gameObject.SetActive(false);
		bow = GameObject.Find(Game.player).transform.FindChild("bow");
		spark = GameObject.Find(Game.player).transform.FindChild("spark");
		bow_angled = GameObject.Find(Game.player).transform.FindChild("bow_angled");
		showFire(false, false);

		// Item ids for custom weapons sit 30 above Game.customWeapon, so a value of 3 selects
		// FLAME_ARROW (33).
		if(Game.customWeapon > 0 && GameModel.GetInstance().store.getItemById(Game.customWeapon + 30).id != StoreModel.SOLD) {
			buy(GameModel.GetInstance().store.getItemById(Game.customWeapon + 30));
		}

		setSlideItems(false);
	}

	private void showFire(bool enabled, bool enabledAngled){
		bow.FindChild("fire").renderer.enabled = enabled;
		bow_angled.FindChild("fire").renderer.enabled = enabledAngled;
	}

	private void setBowFrame(){
		// Frame index is the item id minus 30, so FLAME_ARROW (33) shows frame 3 and an empty slot
		// shows frame 0.
		int frame = (activeItem.id == StoreModel.EMPTY ? 0 : (activeItem.id - 30));
		bow.gameObject.GetComponent<tk2dSpriteAnimator>().SetFrame(frame);
		bow_angled.gameObject.GetComponent<tk2dSpriteAnimator>().SetFrame(frame);
	}

	public override void buy(Item item){
		base.buy(item);
		
		if(item.id == StoreModel.MEAT)
			return;
		
		if(item.isArmor()){
			buyArmor(item);
			return;
		}
		
		activeItem = item;
		setBowFrame();
		if(item.id == FLAME_ARROW){
			showFire(true, false);
		}else{
			showFire(false, false);
		}
	}

	public override void buyArmor(Item item){
		armorItem = item;
		armorlevel++;
	}

	private void coolDown () {
		setAlpha(0.5f);
		speed.x = 0.04f;
		spark.renderer.enabled = false;
	}

	public override void onUpdate () {
		base.onUpdate();

		--weaponTimer;
		// The decrement runs first, so a shot that sets coolDownTime to weaponTimer-1 reaches this
		// branch on the very next update.
		if(weaponTimer == coolDownTime) {
			weapon.gameObject.SetActive (false);
			coolDown ();
		}else if(weaponTimer == 0){
			anim.Play("walk");
			setSlideItems(false);
			setAlpha(1);
		}

		// Shows the golden indicator during the window from 31 down to 28, which matches the
		// isGolden range in doShot.
		if(activeItem.id >= ARROW && shotAvailable) {
			if(weaponTimer == 31) {
				bow_angled.FindChild ("golden_indicator").renderer.enabled = true;
			}
			if(weaponTimer == 27) {
				bow_angled.FindChild ("golden_indicator").renderer.enabled = false;
			}		
		}
	}

	private void setSlideItems(bool sliding){
		bow.renderer.enabled = !sliding;
		spark.renderer.enabled = sliding;
		bow_angled.renderer.enabled = sliding;

		setBowFrame();
		if(activeItem.id == FLAME_ARROW){
			showFire(!sliding , sliding);
		}else{
			showFire(false, false);
		}
	}

	public override void doJump(){
		if(!Game.pause){
			if(activeItem.id == TRAP_ARROW){
				TrapArrowBehaviour trap = FindObjectOfType<TrapArrowBehaviour>();
				if(trap){
					trap.explode();
				}
			}
			// With no slide or cooldown running, the jump starts a slide; otherwise it tries to
			// fire.
			if(weaponTimer < 0 && atkInvisibleEndTimer < 0){
				SoundManager.PlaySound(SoundManager.GameAudio.wizardWind);
				coolDownTime = 30;
				weapon.gameObject.SetActive(true);
				weapon.name = "weapon"+Game.nameCounter++;
				weaponTimer = 60;
				anim.Play("slide");
				setSlideItems(true);
				shotAvailable = true;
				speed.x = 0.08f;
			}else{
				if(shotAvailable && activeItem.id != StoreModel.EMPTY){
					clusterOrder = 0;
					doShot();

					// A cluster fires three arrows at once, with orders 0, 1 and 2.
					if(activeItem.id == CLUSTER_ARROW){
						doShot();
						doShot();
					}

					shotAvailable = false;
					firstShoot = true;
					// For example, a shot at weaponTimer 45 sets this to 44, and the next update
					// switches to cooldown.
					coolDownTime = weaponTimer-1;
				}
			}
		}
	}

	void doShot () {
		bow_angled.FindChild ("golden_indicator").renderer.enabled = false;
		Vector3 pos = transform.position;
		pos.y += 0.52f;
		// The sign of localScale.x sets the side of the player the arrow spawns on, following the
		// way the player faces.
		pos.x += 0.02f * transform.localScale.x;
		bow_angled.gameObject.GetComponent<tk2dSpriteAnimator>().SetFrame(0);
		Transform shotArrow = Instantiate (shot, pos, Quaternion.identity) as Transform;
		shotArrow.transform.parent = this.transform.parent;
		ArrowShotBehaviour arrow;
		switch(activeItem.id){
		case STURDY_ARROW : arrow = shotArrow.gameObject.AddComponent<SturdyArrowBehaviour>(); break;
		case FLAME_ARROW : arrow = shotArrow.gameObject.AddComponent<FlameArrowBehaviour>(); break;
		case BOUNCE_ARROW : arrow = shotArrow.gameObject.AddComponent<BounceArrowBehaviour>(); break;
		case FEATHERS_ARROW : arrow = shotArrow.gameObject.AddComponent<FeatherArrowBehaviour>(); break;
		case LIGHT_ARROW : arrow = shotArrow.gameObject.AddComponent<LightArrowBehaviour>(); break;
		case WAVE_ARROW : arrow = shotArrow.gameObject.AddComponent<WaveArrowBehaviour>(); break;
		case TRAP_ARROW : arrow = shotArrow.gameObject.AddComponent<TrapArrowBehaviour>(); break;
		case CLUSTER_ARROW : 
			arrow = shotArrow.gameObject.AddComponent<ClusterArrowBehaviour>();
			(arrow as ClusterArrowBehaviour).order = clusterOrder++;
			break;
		default : arrow = shotArrow.gameObject.AddComponent<ArrowShotBehaviour>(); break;
		}
		arrow.item = activeItem;
		// Golden only when the shot lands in the timer window 28..31, while the indicator is lit.
		arrow.isGolden = (weaponTimer>=28 && weaponTimer <= 31);
		// Each armor level bought adds one to piercing.
		arrow.piercing = armorlevel+1;
		questManager.handleGoldenArrow(arrow.isGolden);

		if(activeItem.id == FLAME_ARROW){
			bow_angled.FindChild("fire").renderer.enabled = false;
		}
	}

	public override void getDamage(GameObject _enemy){
		// Damage is ignored from the start of the slide until cooldown begins.
		if(weaponTimer >= coolDownTime){
			return;
		}
		setSlideItems(false);
		base.getDamage(_enemy);
	}

	protected override void completeDamageAniamtion(tk2dSpriteAnimator arg1, tk2dSpriteAnimationClip arg2){
		// While weaponTimer is still counting (0 or more), the base damage-animation completion is
		// skipped.
		if(weaponTimer >= 0){
			return;
		}
		base.completeDamageAniamtion(arg1, arg2);
	}
}
