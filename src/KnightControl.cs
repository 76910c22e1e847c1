/*
 * Drives the knight player. Weapon purchases swap the sword sprite and set gold luck, speed and
 * the ability to break skulls. Armor purchases derive the armor level from the item id, switch the
 * walk and jump animations, and grant a 1.5 speed multiplier from level 2. Losing armor reverts
 * the animations and the speed, except for weapons that grant speed themselves. The legendary
 * sword spawns a light after a random number of weapon kills.
 */
using UnityEngine;

public class KnightControl : PlayerControl {

	public bool			isBuyArmor      = false;
	public bool			isJumping       = false;
	
	public KnightControl () : base ()
	{
	}

	public override void onStart() {
		base.onStart();	

		lightCount = Random.Range(3, 6);

		// Here the chosen weapon is used as the item id directly, with no offset.
		if (Game.customWeapon > 0 && GameModel.GetInstance().store.getItemById(Game.customWeapon).id != StoreModel.SOLD) {
			buy(GameModel.GetInstance().store.getItemById(Game.customWeapon));
		}
		GameModel.GetInstance().achievement.complete("YOUR_ACHIEVEMENT_ID");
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
		// Gold luck is reset before the switch, so only the thieves dagger (id 2) ends with a
		// nonzero value.
		player.goldLuck = 0;
		switch (item.id) {
			case StoreModel.EMPTY:
				setWeapon("p_sword_default");
				break;
			case 1:
				setWeapon("p_sword00_silver_sword");
				break;
			case 2:
				setWeapon("p_sword01_thieves_dagger");
				player.goldLuck = 5;
				break;
			case 3:
				setWeapon("p_sword02_lightfoots_dagger");
				speedMultiplier = 1.5f;
				break;
			case 4:
				setWeapon("p_sword03_bone_cleaver");
				break;
			case 5:
				setWeapon("p_sword04_broad_sword");
				break;
			case 6:
				setWeapon("p_sword05_rapier");
				speedMultiplier = 1.5f;
				break;
			case 7:
				setWeapon("p_sword06_mace");
				break;
			case 8:
				setWeapon("p_sword07_shining_lance");
				canDestroySkull = true;
				break;
			case 9:
				setWeapon("p_sword08_legendary_sword");
				break;
		}

		// This is applied after the switch because every weapon purchase first resets speed to 1.
		if(armorlevel >= 2) {
			speedMultiplier = 1.5f;
		}
	}
	
	public override void buyArmor(Item item) {
		base.buyArmor(item);

		// Armor ids sit above 70. For example, id 72 gives level 2 and the clips "walk_2" and
		// "jump_2".
		armorlevel = item.id - 70;

		if(armorlevel == 1) {
			// At level 1, the current life is saved as armorLife, then life is raised by the gap
			// to 100.
			armorLife = life;
			addLife(100-life);
			FindObjectOfType<GuiView>().updateBar(armorLife, "lifebar_armor_lvl01");
			FindObjectOfType<GuiView>().changeColor(armorlevel, "lifebar_armor_lvl01");
		}

		idleAnim = "walk_" + armorlevel;
		jumpAnim = "jump_" + armorlevel;
		anim.Play(idleAnim);

		isBuyArmor = true;

		if(armorlevel >= 2) {
			speedMultiplier = 1.5f;
		}
	}

	public override void getDamage(GameObject _enemy) {
		base.getDamage(_enemy);
	}
	
	public override void doJump() {
		base.doJump();
		
		isJumping = true;
	}

	protected override void loseArmor() {
		base.loseArmor();

		idleAnim = "walk";
		jumpAnim = "jump";
		anim.Play(idleAnim);
		
		// Weapons 3 and 6 keep their own 1.5 multiplier after the armor is lost.
		if(activeItem.id != 6 && activeItem.id != 3) {
			speedMultiplier = 1f;
		}
	}

	public override void EnemyDie (Transform enemy) {
		base.EnemyDie(enemy);

		if(activeItem.id == 9 && !Game.isBossLevel()) {
			if(enemy.GetComponent<EnemyBehaviour>().defeatBy == "weapon") {
				lightCount--;
				if (lightCount == 0) {
					createLight();
					// The countdown is rerolled after the light is created, so the next light
					// needs 3 to 5 weapon kills.
					lightCount = Random.Range(3, 6);
				}
			}
		}
	}

	private void setWeapon(string sprite) {
		weapon.gameObject.GetComponent<tk2dSprite>().SetSprite(sprite);
	}
}
