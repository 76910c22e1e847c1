/*
 * A pooled pickup covering silver, gold and big gold coins, fame points and item types below
 * SILVER. init resets it on first start and on every re-enable. It falls until it hits grass,
 * becomes collectable, and on player contact sends collectCoin upward, shows a points sprite, pops
 * upward and adds score. lifespan counts down each update and deactivates the object at zero or
 * outside the horizontal bounds; fame points keep updating while paused.
 */
using UnityEngine;

public class CoinBehaviour : ShotBehaviour {
	public const int ORB = 3;
	public const int GOLD = 11;
	public const int BIG_GOLD = 12;
	public const int FAME_POINT = 13;
	
	/// <summary>
	/// Types below SILVER are items and pick pickup_items frames; SILVER and above pick
	/// points_coins frames from 0.
	/// </summary>
	private int type = SILVER;
	public const int SILVER = 10;
	private int lifespan;
	private bool isCollectable;

	/// <summary>
	/// Indexed by type: items use 0 to 9, silver 10 gives 1, gold 11 gives 2, big gold 12 gives 60.
	/// </summary>
	int[] score = {50, 100, 250, 750, 500, 600, 100, 0, 0, 0, 1, 2, 60};
	public int goldAmount;
	bool isScore;
	private bool created=false;
	private Vector2 colliderSize;

	public int Type {
		get { return type;}
	}

	public override void onStart () {
		setName = false;
		base.onStart();
		colliderSize = GetComponent<BoxCollider2D>().size;
		init();
		created = true;
		name="coin"+Game.nameCounter++;
	}

	void OnEnable() {
		// created keeps OnEnable from running init before onStart has cached colliderSize.
		if(created) {init();}
	}

	private void init() {
		bottom = convertY(96);
		top = 100;
		left = convertX(0) - getHalfWidth()*2;
		right = convertX(480) - getHalfWidth()*0;
		lifespan = 200;
		isCollectable = false;
		isScore = false;
		direction = Vector2.zero;
		speed = Vector2.zero;
		// Starting from the cached size stops the doubling for big types from compounding across
		// reuses.
		Vector2 size = colliderSize;
		collider2D.enabled = true;
		tk2dSprite sprite = gameObject.GetComponent<tk2dSprite>();
		sprite.scale = new Vector3(4, 4, 1);
		anim.Paused = false;
		if (type == SILVER) {
			anim.Play ("silver");
		}
		if (type == GOLD) {
			anim.Play ("gold");
		}
		if (type  == FAME_POINT) {
			anim.Play ("fame_points");
			lifespan = 9999999;
			size.x = size.x * 2;
			size.y = size.y * 2;
		}
		if (type == BIG_GOLD) {
			anim.Play ("gold");
			sprite.scale = new Vector3(8, 8, 1);
			bottom = 0.2f;
			size.x = size.x * 2;
			size.y = size.y * 2;
		}
		// Items freeze on the frame matching their type and last 300 updates.
		if (type < SILVER) {
			anim.Play ("pickup_items");
			anim.Pause ();
			anim.SetFrame (type);
			lifespan = 300;
		}
		GetComponent<BoxCollider2D>().size = size;
		isPlayerShot = false;
		rigidbody2D.isKinematic = false;
	}

	public void setType(int _type) {
		type = _type;
	}

	void OnTriggerStay2D (Collider2D otherCollider) {
	}

	public override void onUpdate () {
		lifespan--;
		if (type == FAME_POINT) { 
			// Collection sets lifespan to 550, so this fires 400 updates after pickup, adding 5000
			// score and calling debitFM(500).
			if (lifespan == 150) {
				tk2dSprite sprite = gameObject.GetComponent<tk2dSprite>();
				sprite.scale = new Vector3(2, 2, 1);
				anim.Play ("points_fp");
				setY(transform.position.y + 0.16f);
				SoundManager.PlaySound(SoundManager.GameAudio.itemPickup);
				GameModel.GetInstance().player.addScore(5000);
				GameModel.GetInstance().player.debitFM(500);
			}
		}

		if (lifespan == 0) {
			gameObject.SetActive(false);
		}

		if (transform.position.x < left || transform.position.x > right) {
			gameObject.SetActive(false);
		}
	}

	void Update() {
		// While paused only fame points keep ticking, so a collected fame point still finishes its
		// display.
		if (Game.pause) {
			if (type == FAME_POINT) {
				onUpdate();
			}
		} else if (!Game.pause) {
			onUpdate();
		}
	}

	protected override void onCollisionGrass() {
		base.onCollisionGrass();
		// isScore skips landing logic once a collected coin is popping up.
		if (!isScore) {
			rigidbody2D.isKinematic = true;
			isCollectable = true;
			if (type == FAME_POINT) {
				setY (0.32f);
			} else if (type == BIG_GOLD) {
				setY(0.32f);
			} else {
				setY (0.16f);
			}
			if (type == GOLD) {
				GameModel.GetInstance().questManager.handleGoldOnGround();
			}
			// Catches a player already standing there, since landing under the player creates no
			// new contact.
			Collider2D[] ccols = Physics2D.OverlapCircleAll(new Vector2(transform.position.x, transform.position.y), getHalfWidth()*2);
			foreach (Collider2D col in ccols) {
				if (col.name == "player") {
					onPlayerCollision(Game.playerControl());
					break;
				}
			}
		}
	}

	protected override void onPlayerCollision (PlayerControl pc) {
		// Only grounded, collectable pickups respond.
		if (isCollectable && direction.y == 0) {
			SendMessageUpwards ("collectCoin", transform.GetComponent<CoinBehaviour>());
			collider2D.enabled = false;
			if (type ==  FAME_POINT) {
				Vector3 position = transform.position;
				position.y += 0.4f;
				position.z -= 1;
				transform.position = position;
				lifespan = 550;
			} else {
				lifespan = 100;
				top = 10;
				bottom = -2f;
				isCollectable = false;
				if (type < SILVER) {
					anim.Play ("points_items");
					anim.Paused = true;
					anim.SetFrame(type);
					SoundManager.PlaySound(SoundManager.GameAudio.itemPickup);
				} else {
					anim.Play ("points_coins");
					anim.Paused = true;
					// Example: GOLD 11 shows frame 1 of points_coins.
					anim.SetFrame(type - SILVER);
					if (type == BIG_GOLD) {
						SoundManager.PlaySound(SoundManager.GameAudio.coinLgPickup);
					} else {
						SoundManager.PlaySound(SoundManager.GameAudio.coinPickup);
					}
				}
				tk2dSprite sprite = gameObject.GetComponent<tk2dSprite>();
				sprite.scale = new Vector3(2, 2, 1);
				rigidbody2D.isKinematic = false;
				rigidbody2D.AddForce(new Vector2(0, 250));
				isScore = true;			
				GameModel.GetInstance().player.addScore(score[type]);
			}
		}
	}

	public override void unpause () {
		base.unpause ();
		// Items and scored coins sit on a fixed frame, so they stay paused.
		if (type < SILVER || isScore) {
			anim.Pause ();
		} else {
			anim.Resume();
		}
	}
	
	public override void pause () {
		// Pausing is skipped while the final text is shown.
		if (!Game.showFinalText) {
			base.pause();
		}
	}
}
