/*
 * Runs the in-game HUD and its popups: the kill-combo counter and timer bar, the mount health
 * icon, pause, store, quest notifications, the end-of-run text and the game-over flow. It shares
 * static flags with other scripts (Game.pause, isStoreOpened, isShowingPause, backBtnCd) that gate
 * input, and each open/close pair sets and clears them together. On game over, control goes to an
 * ad continue, a paid continue popup or the game-over view, and the ad callbacks return to
 * showGameOver or continueGame.
 */
using UnityEngine;

public class GUIManager:MonoBehaviour{

	public Transform pause_popup;
	public Transform store_popup;
	public Transform gameover_popup;
	public Transform continue_popup;
	public Transform quest_notification;
	/// <summary>
	/// True while the store popup is open; Update ignores Escape while it is set.
	/// </summary>
	public static bool isStoreOpened;

	GameObject slainBar;
	GameObject slain;

	tk2dSpriteAnimator nextLevelAnim;
	GameObject mountHealth;

	GameObject lblCongratulations;
	/// <summary>
	/// Counts frames since hidePause reset it; Update's Escape check needs it above 2.
	/// </summary>
	public static int backBtnCd;
	
	/// <summary>
	/// Frames left before Start's UI disable is undone in Update.
	/// </summary>
	int startDelay=10;
	GameObject confirm;

	public static bool isShowingPause=false;
	
	void Start(){
		slainBar = GameObject.Find("slain_meter");
		slain = GameObject.Find ("slain");
		slain.SetActive(false);
		nextLevelAnim = GameObject.Find("next_level").GetComponent<tk2dSpriteAnimator>();
		mountHealth = GameObject.Find("tamer_health");
		mountHealth.renderer.enabled = false;

		GameModel.GetInstance();

		lblCongratulations= GameObject.Find("lblCongratulations");
		confirm=GameObject.Find("confirm");

		SpriteUtil.enableUI(false);

		// Only saves while a connection is available.
		if(PlatformHelper.ConnectedToInternet()){
			LoadSaveManager.save();

		}
	}

	/// <summary>
	/// The digit sprite is named by appending the digit, e.g. "7" gives "combo_numeral_7".
	/// </summary>
	void updateSlain(string textname, string newvalue){
		GameObject gameobject = GameObject.Find(textname);
		tk2dSprite s = gameobject.GetComponent< tk2dSprite >();
		s.SetSprite("combo_numeral_"+newvalue);
	}

	void updateText(string textname, string newvalue){
		GameObject gameobject = GameObject.Find(textname);
		tk2dTextMesh s = gameobject.GetComponent< tk2dTextMesh >();
		s.text=newvalue;
	}

	/// <summary>
	/// Splits the count into three digits, e.g. 125 gives ones 5, tens (25-5)/10=2, hundreds
	/// (125-2-5)/100=1. Counts above 999 show only their last three digits. A count of 1 leaves the
	/// panel active but hides the digits, multiplier and labels.
	/// </summary>
	public void showSlain(int i){
		slain.SetActive(i>0);
		if(i>0){
			int ones = i%10;
			int tens = (i%100-ones)/10;
			int hundreds = (i%1000-tens-ones)/100;
			updateSlain("slain_value", ones.ToString());
			updateSlain("slain_value2", tens.ToString());
			updateSlain("slain_value3", hundreds.ToString());
			slain.transform.FindChild("slain_value").renderer.enabled=i>1;
			// Tens stay visible whenever there are hundreds, so 105 shows its middle 0.
			slain.transform.FindChild("slain_value2").renderer.enabled=tens>0||hundreds>0;
			slain.transform.FindChild("slain_value3").renderer.enabled=hundreds>0;
			slain.transform.FindChild("score_multiplayer").renderer.enabled=i>1;
			slain.transform.FindChild("slain_text").renderer.enabled=i>1;
			slain.transform.FindChild("point_value").renderer.enabled=i>1;

			updateText("score_multiplayer", GameModel.GetInstance().player.scoreMultiplier.ToString("F1"));

			// From 30 kills upward the bar switches to the yellow sprite.
			if(i>29){
				slainBar.GetComponent< tk2dSprite >().SetSprite("slain_meter_yellow");
			}else{
				slainBar.GetComponent< tk2dSprite >().SetSprite("slain_meter");
			}
		}
	}

	/// <summary>
	/// Timer 0–100 maps to bar width, e.g. 50 gives x scale 0.5; values above 100 stay at 1.
	/// </summary>
	public void updateSlainBar(float slainTimer){
		Vector3 scaleVect=slainBar.transform.localScale;
		scaleVect.x=Mathf.Clamp(slainTimer/100,0,1);
		slainBar.transform.localScale=scaleVect;
	}

	void Update(){
		// Reaches 0 once, on the tenth frame, then keeps falling, so the UI is enabled only once.
		if(--startDelay==0){
			SpriteUtil.enableUI(true);			
		}
		backBtnCd++;
		// backBtnCd must pass 2, so it takes three Updates after hidePause reset it; the Escape
		// press that closed the pause cannot reopen it.
		if(Input.GetKeyDown(KeyCode.Escape) && !isStoreOpened && !Game.showFinalText && backBtnCd>2 && Game.playerControl().gameObject.activeSelf){
			showPause();
		}
	}
	/// <summary>
	/// Opens the pause menu when the app is sent to the background, unless already paused or the
	/// player is inactive.
	/// </summary>
	void OnApplicationPause(bool pauseStatus) {
        if (pauseStatus && !Game.pause && Game.playerControl().gameObject.activeSelf) {
			showPause();
        }
     }

	public void showPause(){
		// Pausing is refused while the level-up effect is showing.
		if(!EffectsContainer.Instance.level_up.gameObject.activeSelf){
			Game.pause=true;
			isShowingPause=true;
			SpriteUtil.enableUI(false);
			pause_popup.gameObject.SetActive(true);
			pause_popup.FindChild("questspanel").gameObject.GetComponent<QuestView>().showInGame();

			SoundManager.PlaySound(SoundManager.GameAudio.menuSelect);	
			SoundManager.Pause();
			
		}
	}

	/// <summary>
	/// Resetting backBtnCd makes Update wait a few frames before Escape can pause again.
	/// </summary>
	public void hidePause(){
		pause_popup.gameObject.SetActive(false);
		isShowingPause=false;
		SoundManager.UnPause();
		SpriteUtil.enableUI(true);	
		Game.pause=false;		
		backBtnCd=0;
	}

	void LevelUp(){
		if(nextLevelAnim){
			nextLevelAnim.Play("show");
		}
	}

	/// <summary>
	/// Health 1 or more picks frame health-1, e.g. 3 shows frame 2; below 1 hides the icon.
	/// </summary>
	void showMountHealth(int health){
		if(health<1){
			mountHealth.renderer.enabled=false;
		}else{
			mountHealth.renderer.enabled=true;
			mountHealth.GetComponent<tk2dSpriteAnimator>().SetFrame(health-1);
		}
	}

	/// <summary>
	/// Game.pause is set even if the store is already open; the popup is only filled the first
	/// time.
	/// </summary>
	void openStore(){
		Game.pause=true;
		if(!store_popup.gameObject.activeSelf){
			store_popup.gameObject.SetActive(true);
			store_popup.gameObject.GetComponent<StoreView>().showItems();
			isStoreOpened=true;
			SpriteUtil.enableUI(false);
		}
	}

	/// <summary>
	/// Resumes play, makes the player invincible and destroys the merchant found in the scene.
	/// </summary>
	public void closeStore(){
		GameObject.Find("pause_btn").GetComponent< tk2dUIItem >().enabled=true;
		Game.pause=false;
		Game.playerControl().setInvincible();
		store_popup.gameObject.SetActive(false);
		isStoreOpened=false;
		MerchantControl merchant = FindObjectOfType<MerchantControl>();
		if(merchant){
			Destroy(merchant.gameObject);
		}
	}

	public void handleGameOver(){

		SpriteUtil.enableUI(false);

		// The ghost starts at the player's x at height -1 and floats up a two-point path for 5
		// seconds, then calls onMoveComplete on this object.
		GameObject ghost=EffectsContainer.Instance.ghost.gameObject;
		ghost.SetActive(true);
		Vector3 pos=ghost.transform.position;
		pos.y=-1f;
		pos.x=Game.playerControl().transform.position.x;
		ghost.transform.position=pos;

		ghost.GetComponent<tk2dSpriteAnimator>().Play(Game.player);
		 iTween.MoveTo(ghost, iTween.Hash("path", new Vector3[] { 
            new Vector3(pos.x+0.5f, pos.y+2, pos.z), new Vector3(pos.x-0.5f, pos.y+4, pos.z)},
            "time", 5f,"oncomplete", "onMoveComplete",
             "oncompletetarget", gameObject));

		// Three outcomes: an ad-backed continue, an orb-paid continue popup when enough orbs are
		// held, or the game-over view straight away.
		if(AdManager.isShowContinue()){
			Game.pause=true;
			AdManager.showContinueAd();
			// Both handlers stay subscribed until showGameOver or continueGame removes them.
			AdManager.onCancelAd += showGameOver;
			AdManager.onShowedAd += continueGame;
		} else if(Game.DragonScale && GameModel.GetInstance().player.getOrb()>=GameModel.GetInstance().player.orbForContinue){
			continue_popup.gameObject.GetComponent<ContinuePopup>().show();
		}else{
			showGameOver();		
		}

		tk2dUIAudioManager.Instance.AudioSrc.time = 0f;

		SoundManager.PlayLoopSound(SoundManager.GameAudio.gameOver);

	}


	/// <summary>
	/// Unsubscribes both ad handlers so a later ad event cannot end or resume this run again.
	/// </summary>
	void showGameOver(){
		Game.pause=false;
		AdManager.onCancelAd -= showGameOver;
		AdManager.onShowedAd -= continueGame;
		continue_popup.gameObject.SetActive(false);
		gameover_popup.gameObject.GetComponent<GameOverView>().show();
		PrefsManager.saveScore(GameModel.GetInstance().player.getScore());
		GameModel.GetInstance().achievement.sendScore(GameModel.GetInstance().player.getScore());
	}

	/// <summary>
	/// Removes both ad handlers first, then restores the player with 100 life and shows it again.
	/// </summary>
	void continueGame(){
		AdManager.onShowedAd -= continueGame;
		AdManager.onCancelAd -= showGameOver;
		GameModel.GetInstance().player.continueGame();
		continue_popup.gameObject.SetActive(false);

		Game.playerControl().addLife(100);

		Game.playerControl().gameObject.SetActive(true);

		GameModel.GetInstance().questManager.handleDragonScale();

		GameModel.GetInstance().achievement.complete("YOUR_ACHIEVEMENT_ID");

		SpriteUtil.enableUI(true);	

		//start music and continue
		if(Game.level%10==0 && Game.level<81){

			if(!Game.isBossRush){
				if(Game.level==80){
					SoundManager.PlayLoopSound(SoundManager.GameAudio.finalBossTheme);    
				}else{
					SoundManager.PlayLoopSound(SoundManager.GameAudio.bossTheme);
				}
			}else{
				if(Game.level==0){
					SoundManager.PlayLoopSound(SoundManager.GameAudio.bossRush1);
				}
				if(Game.level==10 || Game.level==20){
					SoundManager.PlayLoopSound(SoundManager.GameAudio.bossRush2);
				}
				if(Game.level==30 || Game.level==40){
					SoundManager.PlayLoopSound(SoundManager.GameAudio.bossRush3);
				}		
				if(Game.level==50 || Game.level==60 || Game.level==70){
					SoundManager.PlayLoopSound(SoundManager.GameAudio.bossRush4);					
				}	
			}

			
			
		}else{
			SoundManager.GameAudio.playBG();
		}

		Game.pause=false;			
	}


	void hideNotification(){
		quest_notification.gameObject.SetActive(false);
	}
	/// <summary>
	/// The notification sprite is chosen by questItem.player; the zero-distance MoveBy only waits
	/// one second before calling hideNotification.
	/// </summary>
	public void completeQuest(QuestItem questItem){
		quest_notification.gameObject.SetActive(true);
		quest_notification.GetComponent<tk2dSprite>().SetSprite("notification_quest_" + questItem.player);
		iTween.MoveBy(quest_notification.gameObject, iTween.Hash("x", 0, "delay", 1f, "oncomplete", "hideNotification","oncompletetarget", gameObject));
	}

	void collectCoin(CoinBehaviour script){
		// Picking up the fame point ends play: the run pauses, and Update's Escape check is
		// blocked by showFinalText. The jump button is re-enabled so jumping can speed up the
		// typed text.
		if(script.Type==CoinBehaviour.FAME_POINT){
			Game.showFinalText=true;
			SpriteUtil.enableUI(false);	
			FindObjectOfType<MoveButtonsBehaviour>().enableBtn("jump_btn",true);
			Game.pause=true;
			lblCongratulations.renderer.enabled=true;
			if(Game.isBossRush){
				FindObjectOfType<GuiView>().bossWinBG.gameObject.SetActive(true);
				lblCongratulations.GetComponent< TypeWriterText >().show(new string[]{"congrats_rush","congrats_rush1","congrats_rush2"});
			}else{
				lblCongratulations.GetComponent< TypeWriterText >().show(new string[]{"congrats_normal", "congrats_normal1","congrats_normal2","congrats_normal3"});
			}
		}

	}
}
