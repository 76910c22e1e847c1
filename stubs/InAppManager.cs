// Stand-in for the game's in-app billing facade (store SDK behind it not here): every purchase answers unpaid.
using UnityEngine;

public static class InAppManager {
	public static bool testPaid; // only a test sets it: buy() then completes the purchase

	public static void init() { Engine.log("billing: init"); }

	public static void buy(Item item) {
		if (testPaid) item.setSold(); // a bought bard item is a sold item (PrefsManager.saveSoldItem)
		Engine.log("purchase: " + item.id + (testPaid ? " paid" : " unpaid"));
	}
}
