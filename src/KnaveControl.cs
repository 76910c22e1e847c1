/*
 * Sets up the knave player. On start it picks a random kill countdown, may equip a weapon chosen
 * before the run, and sets its jump values. Buying a weapon swaps the knife sprite on the front
 * and rear children and sets a gold-drop base. Buying armor raises the armor level. Both paths end
 * in setGoldLuck. The ritual dagger spawns a light after a random number of knife kills, and the
 * thunder dagger leaves a trap when the player jumps.
 */
using UnityEngine;

public class KnaveControl : PlayerControl {

	public Transform trap;
	
	public KnaveControl () : base ()
	{
	}

	public override void onStart() {
		base.onStart();	

		// setWeapon uses this cached front child, so it must be set before the buy call below.
		weapon = GameObject.Find(Game.player).transform.FindChild("front");
		// The integer Random.Range excludes its upper bound, so a light needs 3 to 7 kills.
		lightCount = Random.Range(3, 8);

		// Knave weapons are item ids 21–29, so a chosen weapon of 3 maps to item 23.
		if (Game.customWeapon > 0 && GameModel.GetInstance().store.getItemById(Game.customWeapon + 20).id != StoreModel.SOLD) {
			buy(GameModel.GetInstance().store.getItemById(Game.customWeapon + 20));
		}

		setGoldLuck();

		jumpspeed = 8f;

		deltaSpd = 0.47f;
	}
	
	private void setGoldLuck() {
		// Example: the balisong (id 23) gives goldDropBase 3; at armor level 1, goldLuck = 3 + 1 +
		// 3 = 7.
		player.goldLuck = player.goldDropBase + armorlevel + 3;
	}
	
	public override void buyArmor(Item item) {

		armorItem = item;
		// The level rises by one per armor purchase, without going through base.buyArmor.
		armorlevel++;

		setGoldLuck();

		// Only levels 2 and 3 change the modifier; other levels keep its current value.
		if(armorlevel == 2) {
			slayinTimerModifier = 0.1f;
		}

		if(armorlevel == 3) {
			slayinTimerModifier = 0.25f;
		}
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
		speedMultiplier = 1f;
		canDestroySkull = false;
		// The drop base is derived from the id offset, so id 25 gives 5. The EMPTY case then
		// overrides it to 0, and ids 27–29 override it to 6.
		player.goldDropBase = item.id - 20;

		switch (item.id) {
			case StoreModel.EMPTY:
				setWeapon("p_knife_default");
				player.goldDropBase = 0;
				break;
			case 21:
				setWeapon("p_knife00_dirk");
				break;
			case 22:
				setWeapon("p_knife01_stiletto");
				break;
			case 23:
				setWeapon("p_knife02_balisong");
				break;
			case 24:
				setWeapon("p_knife03_katar");
				break;
			case 25:
				setWeapon("p_knife04_cinquedea");
				break;
			case 26:
				setWeapon("p_knife05_golden_baselard");
				break;
			case 27:
				setWeapon("p_knife06_ritual_dagger");
				player.goldDropBase = 6;
				break;
			case 28:
				setWeapon("p_knife07_cirrus_dagger");
				canDestroySkull = true;
				player.goldDropBase = 6;
				break;
			case 29:
				setWeapon("p_knife08_thunder_dagger");
				player.goldDropBase = 6;
				break;
		}
		
		setGoldLuck();
	}
	
	public override void doJump() {
		base.doJump();
		
		if (activeItem.id == 29) {
			// A trap is created only when no TrapBehaviour is found, so repeated jumps do not
			// stack traps.
			TrapBehaviour[] traps = FindObjectsOfType<TrapBehaviour>();
			if (traps.Length == 0) {
				Vector3 newPos = transform.position;
				// The trap sits on ground height 0 under the player's parent, with zero direction
				// and speed, so it stays where it was dropped.
				newPos.y = 0f;
				Transform thunderTrap = Instantiate(trap, newPos,
				                                    Quaternion.identity) as Transform;
				TrapBehaviour trapScript = thunderTrap.gameObject.GetComponent<TrapBehaviour>();
				thunderTrap.transform.parent = transform.parent;
				trapScript.direction.x = 0;
				trapScript.direction.y = 0;
				trapScript.speed = new Vector2(0f, 0f);
			}
		}
	}

	public override void EnemyDie (Transform enemy) {
		base.EnemyDie(enemy);

		string killer = enemy.GetComponent<EnemyBehaviour>().defeatBy;

		if (activeItem.id == 27 && !Game.isBossLevel()) {
			// Only kills credited to the front or rear knife count down toward the next light.
			if(killer == "front" || killer == "rear") {
				lightCount--;
				if (lightCount == 0) {
					lightCount = Random.Range(3, 8);
					createLight();
				}
			}
		}
	}

	private void setWeapon(string sprite) {
		// Both children get the same sprite, so the front and rear knives always match.
		weapon.gameObject.GetComponent<tk2dSprite>().SetSprite(sprite);
		Transform rear = GameObject.Find(Game.player).transform.FindChild("rear");
		rear.gameObject.GetComponent<tk2dSprite>().SetSprite(sprite);
	}
}
