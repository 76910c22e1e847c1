using UnityEngine;
using Xunit;

public class TitleTests {
	[Fact]
	public void TitleShowsScoreVersionAndLabelsAndItsButtonsWork() {
		Play p = new Play().start(() => PlayerPrefs.SetInt("lastscore", 1234)).run("wait 2");
		Assert.Equal("SCORE    1234", p.text("score/label"));
		Assert.Equal("v1.0", p.text("main/buildversion"));
		Assert.Equal("Tavern", p.text("main/lblTavern"));
		p.run("click main/btnTwitter", "click main/btnFacebook");
		Assert.True(p.saw("url: https://twitter.com/example_studio"));
		Assert.True(p.saw("url: http://www.facebook.com/examplestudio"));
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
