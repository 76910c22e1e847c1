/*
 * Runs the shop met during a run. showItems fills the five slots from StoreModel and selects the
 * first, doLeft and doRight move the cursor, and doAction buys the selected item or leaves. Every
 * method reads the shared items array and current index, so showItems must run before the others.
 * select redraws the cursor and labels from them. Leaving turns the buttons remembered by
 * SpriteUtil back on and hands control to GUIManager.closeStore.
 */
using UnityEngine;

public class StoreView : AbstractView {
	private const int SLOTS = 5;
	private Item[] items = new Item[SLOTS];
	private int current;

	// slots item0..item4: two weapons, armor, food, exit
	public void showItems() {
		StoreModel store = game.store;
		PlayerControl pc = Game.playerControl();
		pc.getItem().sold = true;	// the weapon in hand is not offered again
		// The tamer is offered two mounts looked up by id; every other hero gets StoreModel's
		// weapons for store slots 1 and 2.
		if (Game.player == "tamer") {
			int[] mounts = store.getTamerItems();
			items[0] = store.getItemById(mounts[0]);
			items[1] = store.getItemById(mounts[1]);
		} else {
			items[0] = store.getItemForStore(1);
			items[1] = store.getItemForStore(2);
		}
		items[2] = store.getArmorItem(pc.getArmorLevel());
		if (items[2] == store.getArmorItem(99)) {	// past the list: its last armor, which stands for "no more armor"
			items[2] = store.getSoldItem();
		}
		items[3] = store.getFoodItem();
		items[4] = store.getExitItem();
		for (int i = 0; i < SLOTS; i++) {
			updateImage("item" + i, items[i].icon);
		}
		select(0);
		SoundManager.PlayLoopSound(SoundManager.GameAudio.gameShop);
	}

	private void select(int i) {
		current = i;
		Item item = items[i];
		Vector3 p = transform.FindChild("item" + i).position;
		p.y -= 0.1f;
		transform.FindChild("cursor").position = p;
		updateText("lblName", item.localizedName());
		updateText("lblDescription", item.localizedDescription());
		// A zero cost leaves the label empty instead of showing 0; the orb cost does the same.
		updateText("lblCost", item.cost > 0 ? item.cost + "" : "");
		updateText("lblOrbCost", item.cost_orb > 0 ? item.cost_orb + "" : "");
	}

	public void doLeft() {
		// The cursor stops at either end without wrapping, and then no sound plays.
		if (current > 0) {
			select(current - 1);
			SoundManager.PlaySound(SoundManager.GameAudio.shopSelect);
		}
	}

	public void doRight() {
		if (current < SLOTS - 1) {
			select(current + 1);
			SoundManager.PlaySound(SoundManager.GameAudio.shopSelect);
		}
	}

	public void doAction() {
		Item item = items[current];
		if (item.id == StoreModel.EXIT) {
			exit();
		} else if (item.id < 0) {	// sold out or full health: nothing to buy
			SoundManager.PlaySound(SoundManager.GameAudio.shopSelect);
		} else if (game.player.creditGoldAndOrb(item)) {
			SoundManager.PlaySound(SoundManager.GameAudio.shopBuy);
			Game.playerControl().buy(item);
			// Meat is replaced by a fresh food item so it can be bought again; anything else is
			// marked sold and its slot shows the sold item.
			if (item.id == StoreModel.MEAT) {
				items[current] = game.store.getFoodItem();
			} else {
				item.sold = true;
				items[current] = game.store.getSoldItem();
			}
			// The slot's icon is redrawn, then select refreshes the name, description and costs
			// for the new item.
			updateImage("item" + current, items[current].icon);
			select(current);
		} else {
			updateText("lblName", "");
			updateText("lblDescription", locale.textByKey("shop_cant_afford"));
			SoundManager.PlaySound(SoundManager.GameAudio.playerHurt);
		}
	}

	private void exit() {
		SoundManager.PlaySound(SoundManager.GameAudio.shopExit);
		SoundManager.GameAudio.playBG();
		SpriteUtil.enableUI(true);
		FindObjectOfType<GUIManager>().closeStore();
	}
}
