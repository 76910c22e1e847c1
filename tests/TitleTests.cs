/*
 * Tests of the title screen and the screens it leads to. Each test builds a new Play on fresh
 * prefs and a new temporary folder, sets any prefs a former run would have left inside start's
 * callback, waits two steps, then drives the game with click, key and wait commands. It then
 * checks text labels, the loaded scene, PrefsManager values or lines in the logged events. The
 * tests share static game state, so the assembly attribute in Play.cs runs them one at a time.
 */
using UnityEngine;
using Xunit;

public class TitleTests {
	[Fact]
	public void TitleShowsScoreVersionAndLabelsAndItsButtonsWork() {
		// lastscore is saved before Host.start, so the title reads it while building its score
		// label, which pads the number with spaces.
		Play p = new Play().start(() => PlayerPrefs.SetInt("lastscore", 1234)).run("wait 2");
		Assert.Equal("SCORE    1234", p.text("score/label"));
		Assert.Equal("v1.0", p.text("main/buildversion"));
		Assert.Equal("Tavern", p.text("main/lblTavern"));
		p.run("click main/btnTwitter", "click main/btnFacebook");
		Assert.True(p.saw("url: https://twitter.com/example_studio"));
		Assert.True(p.saw("url: http://www.facebook.com/examplestudio"));
		// Escape works as a toggle: the first press shows the confirm dialog and the second
		// removes it. A third press opens it again so that its Yes button can be clicked, which
		// only sets the quit flag.
		p.run("key Escape");
		Assert.NotNull(GameObject.Find("confirm"));
		p.run("key Escape");
		Assert.Null(GameObject.Find("confirm"));
		p.run("key Escape", "click confirm/btnYes");
		Assert.True(Application.quitRequested);
	}

	[Theory]
	[InlineData("main/btnTavern", "tavern")]
	[InlineData("main/btnGraveyard", "graveyard")]
	[InlineData("main/btnOptions", "options")]
	public void TitleButtonsLoadTheirScenes(string button, string scene) {
		new Play().start().run("wait 2", "click " + button);
		Assert.Equal(scene, Application.loadedLevelName);
	}
}

public class RatePopupTests {
	[Theory]
	[InlineData("btnRate", -1)]
	[InlineData("btnLater", 3)]
	[InlineData("btnCancel", -1)]
	public void RatePopupGivesFameThenSetsTheCounterAndFreesTheUI(string button, int counter) {
		// With ratecounter at 0, the rate popup opens over the title at step one.
		Play p = new Play().start(() => PlayerPrefs.SetInt("ratecounter", 0)).run("wait 2");
		Assert.NotNull(GameObject.Find("rate_popup/step1"));
		// While the popup is up, Start does not open mode selection. The same click works after
		// the popup closes.
		p.run("click main/btnStart");
		Assert.Null(GameObject.Find("select_mode"));
		p.run("click rate_popup/step1/btnOk", "wait 2", "click rate_popup/step2/" + button);
		// Each of the three buttons gives 500 fame. Later sets the counter to 3, while Rate and
		// Cancel set it to -1. Only Rate logs the store URL.
		Assert.Equal(500, PrefsManager.getFamePoints());
		Assert.Equal(counter, PrefsManager.getRateCounter());
		Assert.Equal(button == "btnRate", p.saw("url: market://details?id=om.TalbeVel.Slayin.gp"));
		p.run("click main/btnStart");
		Assert.NotNull(GameObject.Find("select_mode"));
	}

	[Fact]
	public void SecondDisplaySkipsStepOne() {
		// A display count of 1 makes the popup open straight at step two.
		Play p = new Play().start(() => { PlayerPrefs.SetInt("ratecounter", 0); PlayerPrefs.SetInt("ratedispcount", 1); }).run("wait 2");
		Assert.Null(GameObject.Find("rate_popup/step1"));
		Assert.NotNull(GameObject.Find("rate_popup/step2"));
	}
}

public class SelectModeTests {
	[Fact]
	public void LockedModesStayLockedAndNormalStartsAtLevelOne() {
		Play p = new Play().start().run("wait 2", "click main/btnStart", "wait 2");
		Assert.Equal("Game mode", p.text("select_mode/lblMode"));
		// With no mode prefs saved, Advanced and Boss stay locked: the clicks leave the title
		// loaded.
		p.run("click select_mode/btnAdvanced", "click select_mode/btnBoss");
		Assert.Equal("titleScreen", Application.loadedLevelName);
		p.run("key Escape");
		Assert.Null(GameObject.Find("select_mode"));
		Assert.NotNull(GameObject.Find("main"));
		p.run("click main/btnStart", "click select_mode/btnNormal");
		Assert.Equal("characterSelect", Application.loadedLevelName);
		Assert.Equal(1, Game.levelForRestart);
		Assert.False(Game.isAdvanced || Game.isBossRush);
	}

	[Theory]
	[InlineData("btnAdvanced", 80, true, false)]
	[InlineData("btnBoss", 0, false, true)]
	public void UnlockedModesSetTheirModeAndLevel(string button, int level, bool advanced, bool bossRush) {
		// The mode string "111" unlocks every mode. Advanced sets the restart level to 80, and
		// Boss rush sets it to 0.
		Play p = new Play().start(() => PlayerPrefs.SetString("mode", "111")).run("wait 2", "click main/btnStart", "click select_mode/" + button);
		Assert.Equal("characterSelect", Application.loadedLevelName);
		Assert.Equal(level, Game.levelForRestart);
		Assert.Equal(advanced, Game.isAdvanced);
		Assert.Equal(bossRush, Game.isBossRush);
	}
}

public class OptionsTests {
	[Fact]
	public void OptionsCycleAndSaveAndTheLanguageAppliesOnLeaving() {
		Play p = new Play().start().run("wait 2", "click main/btnOptions", "wait 2");
		Assert.Equal("Jump right", p.text("options/btnControls/label"));
		// Each click advances its option once, from its default to the next value.
		p.run("click options/btnControls", "click options/btnLevel", "click options/btnSkanlines", "click options/btnSound", "click options/btnLang");
		Assert.Equal(2, PrefsManager.getControls());
		Assert.Equal(2, PrefsManager.getPauseLevel());
		Assert.Equal("yes", PrefsManager.getScanline());
		Assert.Equal(2, PrefsManager.getSound());
		Assert.Equal("Français", p.text("options/btnLang/label"));
		// The language choice is only stored on leaving. The title then shows its labels in
		// French.
		Assert.Equal("en", PrefsManager.getLocale());
		p.run("key Escape", "wait 2");
		Assert.Equal("titleScreen", Application.loadedLevelName);
		Assert.Equal("Jouer", p.text("main/lblStart"));
		Assert.Equal("fr", PrefsManager.getLocale());
	}

	[Fact]
	public void SkinCyclesOnlyThroughSoldSkins() {
		// Saving item4_5 marks skin 5 as sold, so starting from skin 3 the cycle goes 3, 5, 14,
		// then back to 3.
		Play p = new Play().start(() => { PlayerPrefs.SetInt("item4_5", 1); PlayerPrefs.SetInt("skin", 3); }).run("wait 2", "click main/btnOptions", "wait 2", "click options/btnSkin");
		Assert.Equal(5, PrefsManager.getSkin());
		p.run("click options/btnSkin");
		Assert.Equal(14, PrefsManager.getSkin());
		p.run("click options/btnSkin");
		Assert.Equal(3, PrefsManager.getSkin());
	}

	[Fact]
	public void CreditsAndIntroRunTheirScriptsAndEscapeGoesBackToOptions() {
		// The credits script moves couatl0 and plays a splash within 100 steps. The intro's clouds
		// drift left within 10 steps.
		Play p = new Play().start().run("wait 2", "click main/btnOptions", "wait 2", "click options/btnCredits", "wait 2");
		Assert.Equal("credits", Application.loadedLevelName);
		float x = GameObject.Find("couatl0").transform.position.x;
		p.run("wait 100");
		Assert.NotEqual(x, GameObject.Find("couatl0").transform.position.x);
		Assert.True(p.saw("sound: puddleSplash"));
		p.run("key Escape", "wait 2");
		Assert.Equal("options", Application.loadedLevelName);
		p.run("click options/btnIntro", "wait 2");
		x = GameObject.Find("clouds").transform.position.x;
		p.run("wait 10");
		Assert.True(GameObject.Find("clouds").transform.position.x < x);
		p.run("key Escape", "wait 2");
		Assert.Equal("options", Application.loadedLevelName);
	}
}
