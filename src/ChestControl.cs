/*
 * A chest that falls to the ground and opens when a weapon, player shot, shadow ninja or hitbox
 * touches it after landing. Opening plays an animation and, through CoinManager, spawns coins, a
 * big coin worth goldAmount and either an orb or a random item, then notifies quests and
 * achievements and disables the collider. When the open animation ends the sprite is hidden and
 * the object destroyed five seconds later. setValue or setBossValue must set the rewards before it
 * opens.
 */
using UnityEngine;
using System.Collections;

public class ChestControl : AbstractMoveEntity {
	private bool isOpen;
	private bool spawnOrb;
	private bool bossChest;
	private int coinCount = 6;
	private int goldAmount = 10;
	public int life = 1000;

	// Use this for initialization
	public override void onStart () {
		base.onStart();
		bottom = 0.36f;
		transform.name = "chest";
	}

	IEnumerator destroyLater() {
		yield return new WaitForSeconds (5);
		Destroy(gameObject);
	}

	void removeChest(tk2dSpriteAnimator arg1, tk2dSpriteAnimationClip arg2) {
		StartCoroutine(destroyLater());
		transform.renderer.enabled = false;
	}

	public void setValue() {
		// Example: at level 25 this gives 3 + 2 = 5 coins.
		coinCount = 3 + Mathf.FloorToInt(Game.level/10);
		spawnOrb = false;
		goldAmount =  10* GameModel.GetInstance().player.rankLevel;
	}

	public void setBossValue() {
		coinCount = 6;
		spawnOrb = true;
		bossChest = true;

		// Boss tiers by level; for example level 35 falls in the under-42 branch: 8 coins and 70
		// gold.
		if (Game.level < 12) {
			coinCount = 6;
			goldAmount = 60;
		} else if (Game.level < 22) {
			coinCount = 5;
			goldAmount = 60;
		} else if (Game.level < 32) {
			coinCount =  8;
			goldAmount = 70;
		} else if (Game.level < 42) {
			coinCount = 8;
			goldAmount = 80;
		} else if (Game.level < 62) {
			coinCount =  10;
			goldAmount = 90;
		} else if (Game.level < 72) {
			coinCount =  10;
			goldAmount = 100;
		} else {
			coinCount =  15;
			goldAmount = 100;
		}
	}

	void open () {
		if (!isOpen) {
			isOpen = true;
			anim.Play("chest_open");
			// removeChest runs once the open animation finishes.
			anim.AnimationCompleted = removeChest;
			CoinManager cm = CoinManager.Instance;
			// Outside boss rush the level 81 boss chest adds fame points and gold coins instead of
			// silver; in boss rush no small coins drop, only fame points at level 90.
			if (!Game.isBossRush) {
				if (Game.level == 81 && bossChest) {
					cm.spawnFP(transform.position);
					cm.spawCoins(coinCount, transform.position, CoinBehaviour.GOLD);
				} else {
					cm.spawCoins(coinCount, transform.position, CoinBehaviour.SILVER);
				}
			} else {
				if (Game.level == 90) {
					cm.spawnFP(transform.position);
				}
			}
			cm.spawBigCoin(transform.position, goldAmount);
			if (spawnOrb) {
				cm.spawOrb(transform.position);
			} else {
				cm.spawRandomItem(transform.position);
			}
			GameModel.GetInstance().questManager.handleKillEnemy(transform);
			SoundManager.PlaySound(SoundManager.GameAudio.chestOpen);
			GameModel.GetInstance().achievement.openChest();
			collider2D.enabled = false;
		}
	}

	// Update is called once per frame
	public override void onUpdate () {
		base.onUpdate();
		// After landing it also checks for overlapping weapons or player shots, so a chest landing
		// on one opens without a fresh trigger event.
		if (reachBottom()) {
			direction.y = 0;
			Collider2D[] ccols = Physics2D.OverlapCircleAll(new Vector2(transform.position.x, transform.position.y), getHalfWidth());
			foreach (Collider2D col in ccols) {
				WeaponHandler weapon = col.GetComponent<WeaponHandler>();
				ShotBehaviour shot = col.GetComponent<ShotBehaviour>();

				if (weapon || (shot && shot.isPlayerShot)) {
					open();
					break;
				}
			}
		}

		life--;
	}

	void OnTriggerEnter2D(Collider2D otherCollider) {
		ShotBehaviour shot = otherCollider.GetComponent<ShotBehaviour>();
		Debug.Log(otherCollider);
		if(otherCollider.GetComponent<WeaponHandler>() || otherCollider.GetComponent<ShadowNinjaHandler>() || (shot && shot.isPlayerShot) || otherCollider.name == "hitbox") {
			// Hits before landing are ignored, since direction.y is zeroed only on landing.
			if (direction.y == 0) {
				open();
			}

		}
	}
}
