// tavern and graveyard.
using UnityEngine;

public static partial class Scenes {
	// keepers: object, TavernView method
	static readonly string[][] keepers = {
		new[] { "taylor", "openTaylor" }, new[] { "bard", "openBard" }, new[] { "gravedigger", "openDigger" },
		new[] { "barkeep", "openBarkeep" }, new[] { "npc", "openNpc" }, new[] { "veteran", "openVeteran" } };

	/// <summary>
	/// Builds the tavern scene. TavernView and ShopView are linked to each other's objects, and the
	/// shop slot becomes a template ShopView copies.
	/// </summary>
	static void tavern() {
		audio<TavernAudio>("audio");
		add<ServerManager>("server");
		add<BoxCollider>("fame_points").size = new Vector3(2, 0.5f, 0);
		add<InitFamePoints>("fame_points");
		sprite("fame_points/fp_icon", "fp_icon");
		text("fame_points/lblFamePoints");
		obj("ad_popup");

		GameObject tavern = obj("tavern");
		TavernView v = add<TavernView>("tavern");
		sprite("tavern/bg", "tavern_bg");
		button("tavern/btnExitTop", tavern, "exit");
		sprite("tavern/btnExitTop", "btn_exit");
		sprite("tavern/knight", "tavern_knight");
		obj("tavern/knight").transform.position = new Vector3(0, -2.27f, 0);
		// Each keeper gets a button that calls its method on the tavern object, where TavernView
		// sits, and a sprite named after it; for example bard gives openBard and tavern_bard.
		foreach (string[] k in keepers) {
			button("tavern/" + k[0], tavern, k[1], 1, 1.5f);
			sprite("tavern/" + k[0], "tavern_" + k[0]);
		}

		// the shop popup: the four shops, their slots made from the `slot` prefab at the shelf
		GameObject pop = hidden("shop_popup");
		ShopView s = add<ShopView>("shop_popup");
		// The views are cross-linked: TavernView gets the hidden popup and ShopView gets the
		// tavern, so each can show the other.
		v.shop_popup = pop.transform;
		s.tavern = tavern.transform;
		sprite("shop_popup", "shop_bg");
		foreach (string l in new[] { "lblTitle", "lblName", "lblDescription" }) text("shop_popup/" + l);
		button("shop_popup/btnExit", pop, "exit");
		sprite("shop_popup/btnExit", "btn_exit");
		// ShopView keeps the cursor and both arrows; the arrows then start hidden.
		s.cursor = sprite("shop_popup/cursor", "shop_cursor").transform;
		s.arrowUp = sprite("shop_popup/arrowUp", "shop_arrow_up").transform;
		s.arrowDown = sprite("shop_popup/arrowDown", "shop_arrow_down").transform;
		hidden("shop_popup/arrowUp");
		hidden("shop_popup/arrowDown");
		// Builds shop1 to shop4, each hidden, with a scrollable shelf at y 1.8 and an equip button
		// that sends "buy" to the popup.
		for (int i = 1; i <= 4; i++) {
			string p = "shop_popup/shop" + i;
			hidden(p);
			add<tk2dUIScrollableArea>(p + "/ScrollableArea");
			obj(p + "/ScrollableArea/Content/shelf", 0, 1.8f);
			tk2dUIItem b = button(p + "/btnEquip", pop, "buy");
			text(p + "/btnEquip/buttonLabel");
			sprite(p + "/btnEquip/ButtonGraphic", "btn_buy");
			add<tk2dSpriteAnimator>(p + "/btnEquip/ButtonGraphic");
			tk2dUIUpDownButton ud = add<tk2dUIUpDownButton>(p + "/btnEquip");
			// The up/down button follows the same uiItem as the equip button: ButtonGraphic is
			// shown when it is up, and the down sprite when it is pressed.
			ud.uiItem = b;
			ud.upStateGO = obj(p + "/btnEquip/ButtonGraphic");
			ud.downStateGO = sprite(p + "/btnEquip/down", "btn_buy_down").gameObject;
		}
		// the taylor's: equipped markers, preview button and the preview
		sprite("shop_popup/shop4/ScrollableArea/Content/equipped_skin", "equipped_skin");
		sprite("shop_popup/shop4/ScrollableArea/Content/equipped_music", "equipped_music");
		button("shop_popup/shop4/btnPreview", pop, "preview");
		text("shop_popup/shop4/btnPreview/buttonLabel");
		add<Preview>("shop_popup/shop4/preview");
		sprite("shop_popup/shop4/preview", "gameskin_preview14");
		sprite("shop_popup/shop4/preview/bg", "preview_bg");

		// The slot built here goes to Engine.prefab, and ShopView keeps the transform it returns
		// as the template for its slots.
		GameObject slot = obj("slot");
		sprite("slot", "shop_slot");
		add<BoxCollider>("slot").size = new Vector3(1.3f, 1.5f, 0);
		add<tk2dUIItem>("slot");
		add<CustomButton>("slot");
		add<tk2dSlicedSprite>("slot/ButtonGraphic");
		sprite("slot/new_badge", "new_badge");
		text("slot/lblCost");
		s.slot = Engine.prefab(slot).transform;
	}

	// the graveyard: its server, the two buttons and the grave template the friends' graves are made from
	static void graveyard() {
		add<ServerManager>("server");
		add<BackKeyBehaviour>("back_key");
		GameObject g = obj("graveyard");
		GraveyardView v = add<GraveyardView>("graveyard");
		sprite("graveyard/bg", "graveyard_bg");
		button("graveyard/btnAchievements", g, "openAchievements");
		sprite("graveyard/btnAchievements", "btn_achievements");
		button("graveyard/btnLeaderboards", g, "openLeaderboards");
		sprite("graveyard/btnLeaderboards", "btn_leaderboards");
		// GraveyardView copies this template 2.5 apart from its position, so the third grave
		// stands at x = -3.5 + 2 × 2.5 = 1.5.
		GameObject grave = obj("grave", -3.5f, -1.5f);
		sprite("grave", "grave_ground");
		foreach (string l in new[] { "lblName", "lblScore" }) text("grave/" + l);
		// These sprites start with an empty sprite name; showGraves sets the hero portrait and the
		// three pieces for each friend.
		foreach (string s in new[] { "hero", "grave_base", "grave_bottom", "grave_top" }) sprite("grave/" + s, "");
		v.grave = Engine.prefab(grave).transform;
	}
}
