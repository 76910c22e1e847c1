// Stand-in for the game's ad facade (ad SDK behind it not here): no ad to show; each show call prints "ad: NAME".
using System;
using UnityEngine;

public static class AdManager {
	public const string GAME_OVER = "game_over"; // PlayerPrefs key: game overs counted by GameOverView
	public static Action onShowedAd, onCancelAd;

	static void log(string name) { Engine.log("ad: " + name); }

	public static bool isShowContinue() { return false; }
	// the scene hides its popup itself right after (it finds it by name, so it must still be active here)
	public static void initCharselect(GameObject adPopup) { }
	public static void initTavern(GameObject adPopup) { }
	public static void testAd() { log("test"); }
	public static void showBootup() { log("Bootup"); }
	public static void showCharSelctAd() { log("CharSelctAd"); }
	public static void showContinueAd() { log("ContinueAd"); }
	public static void showGameOver() { log("GameOver"); }
	public static void showMoreGames() { log("MoreGames"); }
	public static void showBarkeeperAd() { log("BarkeeperAd"); }
}
