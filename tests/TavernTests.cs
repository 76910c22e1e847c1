using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class TavernTests {
	// On the title with `fp` fame points (and what `prefs` sets), then into the tavern.
	static Play tavern(int fp = 0, Action prefs = null) {
		// Set before the start, so the title reads these fame points.
		return new Play().start(() => { PlayerPrefs.SetInt("FAME_POINTS", fp); if (prefs != null) prefs(); }).run("wait 2", "click main/btnTavern", "wait 2");
	}

	static string sprite(string path) {
		return GameObject.Find(path).GetComponent<tk2dBaseSprite>().CurrentSprite;
	}

	static int fame() {
		return GameModel.GetInstance().player.getFamePoints();
	}

	static string[] slots(int shop) {
		// Only children named "item..." count, so other children of the content are left out.
		return GameObject.Find("shop_popup").transform.Find("shop" + shop + "/ScrollableArea/Content").Cast<Transform>().Select(t => t.name).Where(n => n.StartsWith("item")).ToArray();
	}

	static Vector3 pos(string path) {
		return GameObject.Find(path).transform.position;
	}

	[Fact]
	public void TaylorSellsEquipsAndPreviewsSkinsAndMusic() {
		Play p = tavern(5000).run("click tavern/taylor", "wait 2");
		Assert.Equal("Tailor", p.text("shop_popup/lblTitle"));
		Assert.Equal(14, slots(4).Length);
		Assert.Equal("merchant_slot_icon_soldout", sprite("item14/ButtonGraphic"));
		Assert.Equal("tavern_icon_skin05", sprite("item5/ButtonGraphic"));
		p.run("click item5");
		Assert.Equal("Forest", p.text("shop_popup/lblName"));
		Assert.Equal("A frame for the game screen.", p.text("shop_popup/lblDescription"));
		p.run("click btnEquip");
		// 5000 - 800 = 4200 for the skin.
		Assert.Equal(4200, fame());
		Assert.Equal("4200", p.text("fame_points/lblFamePoints"));
		Assert.Equal("merchant_slot_icon_soldout", sprite("item5/ButtonGraphic"));
		Assert.Equal(5, Game.Skin);
		Assert.Equal(pos("cursor"), pos("equipped_skin"));
		Assert.Equal("Equip", p.text("shop4/btnEquip/buttonLabel"));
		p.run("click btnPreview", "wait 1");
		Assert.Equal("gameskin_preview05", sprite("shop4/preview"));
		Assert.True(GameObject.Find("shop4/preview").renderer.enabled);
		p.run("touch");
		Assert.False(GameObject.Find("shop4/preview").renderer.enabled);
		// music: the remix is bought and previewed; the owned classic tune is equipped again for nothing
		p.run("click item2", "click btnEquip", "click btnPreview", "wait 1", "touch");
		// 4200 - 1500 = 2700 for the remix.
		Assert.Equal(2700, fame());
		Assert.Equal(2, PrefsManager.getBgSound());
		// The preview plays the remix; closing it goes back to the title theme.
		Assert.Equal(new[] { "music: bg2", "music: theme" }, p.events.Where(e => e.StartsWith("music:")).TakeLast(2).ToArray());
		p.run("click item1", "click btnEquip");
		Assert.Equal(1, PrefsManager.getBgSound());
		Assert.Equal(2700, fame());
		Assert.Equal(pos("cursor"), pos("equipped_music"));
	}

	[Fact]
	public void GravediggerSellsPiecesAndRefusesWhatCannotBeAfforded() {
		// "item<shop>_<id>" marks a piece sold: here piece 7 of shop 2.
		Play p = tavern(300, () => PlayerPrefs.SetInt("item2_7", 1)).run("click tavern/gravedigger", "wait 2");
		Assert.Equal("Gravedigger", p.text("shop_popup/lblTitle"));
		Assert.Equal(18, slots(2).Length);
		Assert.Equal("merchant_slot_icon_soldout", sprite("item7/ButtonGraphic"));
		p.run("click item1", "click btnEquip");
		// 300 - 200 = 100 for the first piece.
		Assert.Equal(100, fame());
		Assert.True(PrefsManager.getSoldItem(GameModel.GetInstance().tavern.getItemById(1, "2")));
		Assert.Equal(1, PrefsManager.getGraveItem("base"));
		Assert.Equal("merchant_slot_icon_soldout", sprite("item1/ButtonGraphic"));
		Assert.Contains("YOUR_ACHIEVEMENT_ID_TRADE_ADVENTURER", PlayerPrefs.GetString("offline_achivements"));
		p.run("click item2", "click btnEquip");
		Assert.Equal("", p.text("shop_popup/lblName"));
		Assert.Equal("You can't afford it!", p.text("shop_popup/lblDescription"));
		Assert.Equal(100, fame());
		Assert.False(GameModel.GetInstance().tavern.getItemById(2, "2").sold);
		Assert.True(p.saw("sound: hurt"));
		p.run("click btnExit");
		Assert.Null(GameObject.Find("shop_popup"));
		Assert.NotNull(GameObject.Find("tavern"));
	}

	[Fact]
	public void BarkeepUnlocksHeroesModesAndDragonScaleThatSelectModeShows() {
		Play p = tavern(20000).run("click tavern/barkeep", "wait 2");
		Assert.Equal(8, slots(3).Length);
		p.run("click item1", "click btnEquip", "click item6", "click btnEquip", "click item8", "click btnEquip");
		// 20000 - 11000: three pieces for 9000.
		Assert.Equal(11000, fame());
		// Against the "100000" a fresh start has.
		Assert.Equal("110000", Game.AvailableChar);
		Assert.Equal("110", Game.AvailableMode);
		Assert.True(Game.DragonScale);
		p.run("click btnExit", "click tavern/btnExitTop", "wait 2", "click main/btnStart");
		Assert.True(p.saw("ad: BarkeeperAd"));
		Assert.Equal("btn_mode_advanced", sprite("select_mode/btnAdvanced/ButtonGraphic"));
		Assert.True(GameObject.Find("select_mode/btnAdvanced").GetComponent<tk2dUIItem>().enabled);
		// Only one mode was bought, so boss rush stays locked.
		Assert.Equal("btn_mode_bossrush_locked", sprite("select_mode/btnBoss/ButtonGraphic"));
		Assert.Equal("110000", PrefsManager.getCharacters());
	}

	[Fact]
	public void BardItemsGoToBillingWhichAnswersUnpaid() {
		Play p = tavern(100).run("click tavern/bard", "wait 2", "click item2", "click btnEquip");
		Assert.Equal("Ballad", p.text("shop_popup/lblName"));
		Assert.True(p.saw("purchase: 2 unpaid"));
		Assert.False(GameModel.GetInstance().tavern.getItemById(2, "1").sold);
		Assert.Equal("tavern_icon_bard02", sprite("item2/ButtonGraphic"));
		Assert.Equal(100, fame());
	}

	// a sold piece outside the taylor's cannot be bought again: its buy button is off
	[Fact]
	public void SoldPieceCannotBeBoughtTwice() {
		// Marks barkeep piece 1 sold, the one whose purchase changes the heroes.
		Play p = tavern(5000, () => PlayerPrefs.SetInt("item3_1", 1)).run("click tavern/barkeep", "wait 2", "click item1");
		Assert.False(GameObject.Find("shop3/btnEquip").GetComponent<tk2dUIItem>().enabled);
		Assert.True(GameObject.Find("shop3/btnEquip/down").activeSelf);
		p.run("click btnEquip");
		Assert.Equal(5000, fame());
		Assert.Equal("100000", Game.AvailableChar);
	}

	// closing a shop takes its slots away, so opening shops again does not pile them up
	[Fact]
	public void ReopenedShopsHoldTheirOwnItemsOnce() {
		// The taylor is left by Escape rather than its exit button.
		tavern().run("click tavern/gravedigger", "click btnExit", "click tavern/taylor", "key Escape", "click tavern/gravedigger", "wait 1");
		Assert.Equal(18, slots(2).Length);
		Assert.Empty(slots(4));
	}

	// Escape over the preview closes the preview only; the next one closes the shop, not the tavern
	[Fact]
	public void EscapeClosesPreviewThenShop() {
		Play p = tavern().run("click tavern/taylor", "wait 2", "click item4", "click btnPreview", "key Escape", "wait 1");
		Assert.False(GameObject.Find("shop4/preview").renderer.enabled);
		Assert.NotNull(GameObject.Find("shop_popup"));
		Assert.True(GameObject.Find("shop4/btnEquip").GetComponent<tk2dUIItem>().enabled);
		p.run("key Escape", "wait 1");
		Assert.Null(GameObject.Find("shop_popup"));
		Assert.Equal("tavern", Application.loadedLevelName);
	}

	[Fact]
	public void TavernNpcVeteranAndExits() {
		Play p = tavern().run("click tavern/npc");
		Assert.True(p.saw("ad: MoreGames"));
		// Compared to three decimal places.
		Assert.Equal(1.57f, pos("tavern/knight").x, 3);
		p.run("key Escape", "wait 1");
		Assert.Equal("titleScreen", Application.loadedLevelName);
		p.run("click main/btnTavern", "wait 2", "click tavern/btnExitTop", "wait 1");
		Assert.Equal("titleScreen", Application.loadedLevelName);
		p.run("click main/btnTavern", "wait 2", "click tavern/veteran", "wait 1");
		Assert.Equal("graveyard", Application.loadedLevelName);
	}

	// Escape in the graveyard goes back to the tavern; characterSelect's own way there is not in src: its scene's scripts would call this
	[Fact]
	public void FromGraveyardKnightStandsAtItsDoorAndFromCharacterSelectBardOpens() {
		Play p = tavern().run("click tavern/veteran", "wait 2", "key Escape", "wait 2");
		Assert.Equal(new Vector3(-2.58f, -2.27f, 0), pos("tavern/knight"));
		Assert.Equal(-1, GameObject.Find("tavern/knight").transform.localScale.x);
		Assert.Null(GameObject.Find("shop_popup"));
		p.run("click tavern/btnExitTop", "wait 1", "click main/btnStart", "click select_mode/btnNormal", "wait 2");
		Assert.Equal("characterSelect", Application.loadedLevelName);
		ScreenManager.loadScene("tavern");
		p.run("wait 2");
		Assert.Equal("Bard", p.text("shop_popup/lblTitle"));
		Assert.Null(GameObject.Find("tavern"));
	}
}
