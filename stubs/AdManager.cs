// Stand-in for the game's ad facade (ad SDK behind it not here): no ad to show; each show call prints "ad: NAME".
using System;
using UnityEngine;

public static class AdManager {
	public const string GAME_OVER = "game_over"; // PlayerPrefs key: game overs counted by GameOverView
	public static Action onShowedAd, onCancelAd;

	static void log(string name) { Engine.log("ad: " + name); }

	public static bool isShowContinue() { return false; }
	public static void initCharselect(GameObject adPopup) { adPopup.SetActive(false); }
	public static void initTavern(GameObject adPopup) { adPopup.SetActive(false); }
	public static void testAd() { log("test"); }
	public static void showBootup() { log("Bootup"); }
	public static void showCharSelctAd() { log("CharSelctAd"); }
	public static void showContinueAd() { log("ContinueAd"); }
	public static void showGameOver() { log("GameOver"); }
	public static void showMoreGames() { log("MoreGames"); }
	public static void showBarkeeperAd() { log("BarkeeperAd"); }
}
