/*
 * Sets up the gameplay frame and handles pause-menu actions: it picks skin sprites from Game.Skin,
 * narrows the layout for screens with aspect 1.5 or less, and starts the ads. Escape closes the
 * confirm box first, then the pause menu via GUIManager. Confirm buttons store the pressed button
 * name, and acceptConfirm uses it to exit or restart. It also scales named bars from 0–100 values.
 */
using UnityEngine;

public class GuiView : AbstractView {

	/// <summary>
	/// Name of the button that opened the confirm box; empty when none was passed.
	/// </summary>
	string prevBtn;


	public Transform bossWinBG;

	public Transform ad_popup;//accessed by MerchantControl


	public GameObject level;

	int logcount;
	string log=string.Empty;
	
	public override void onStart(){
		base.onStart();
		GameObject.Find("scanlines").transform.renderer.enabled = (PrefsManager.getScanline() != "no");
		// Skin numbers are padded to two digits, e.g. skin 6 gives "gameskin_top06".
		updateImageForTransform(transform.FindChild("skin"),"top", "gameskin_top"+Game.Skin.ToString().PadLeft(2,'0'));
		updateImageForTransform(transform.FindChild("skin"),"middle", "gameskin_bottom"+Game.Skin.ToString().PadLeft(2,'0'));
		updateImageForTransform(transform.FindChild("skin"),"left_ext", "gameskin_side_extension_"+Game.Skin.ToString().PadLeft(2,'0')+"_left");
		updateImageForTransform(transform.FindChild("skin"),"right_ext", "gameskin_side_extension_"+Game.Skin.ToString().PadLeft(2,'0')+"_right");//gameskin_side_extension_06_left

		visible("record_bg", Game.isBossRush);
		visible("time_bg", Game.isBossRush);

		//xperia x10 mini pro screen(320x240)
		float aspect = (float)Screen.width/Screen.height;

		//display center of screen for x10 mini pro
		if(aspect<=1.50){			
			// On screens of aspect 1.5 or less (320x240 is 1.33) the camera uses width 960, the
			// side extensions are hidden and the skin is centred.
			FindObjectOfType<tk2dCamera>().nativeResolutionWidth=960;
			transform.FindChild("skin").FindChild("left_ext").renderer.enabled=false;
			transform.FindChild("skin").FindChild("right_ext").renderer.enabled=false;

			Vector3 ov = transform.FindChild("skin").localPosition;
			ov.x=0f;
			transform.FindChild("skin").localPosition=ov;		
		}
		Debug.Log(aspect);		
		
		AdManager.initCharselect(ad_popup.gameObject);
		AdManager.testAd();		
	}

	public override void onUpdate(){
		base.onUpdate();
		if(Input.GetKeyDown(KeyCode.Escape)){
			// FindObjectOfType returns only active objects, so this is null unless the pause menu
			// is shown.
			PauseView pause = FindObjectOfType<PauseView>();
			if(pause!=null){
				if(pause.isConfirmShow){
					exitConfirm();
					// Resetting the cooldown stops GUIManager from reading the same Escape press
					// as a new pause.
					GUIManager.backBtnCd=0;
				}else{
					FindObjectOfType<GUIManager>().hidePause();
				}
			}
		}
	}

	public void acceptConfirm(){
		SoundManager.UnPause();
		Game.pause = false;
		// Only the large exit button leads to the title; any other name, empty included, restarts
		// at character select.
		if(prevBtn=="btnExit_lg"){
			exitGame();		
		}else{
			restartGame();
		}
		SoundManager.PlaySound(SoundManager.GameAudio.menuSelect);
	}	

	public void exitConfirm(){
		FindObjectOfType<PauseView>().hideConfirm();
		SoundManager.PlaySound(SoundManager.GameAudio.menuSelect);
	}	

	public void showConfirm(tk2dUIItem btn){
		prevBtn=btn==null?string.Empty:btn.name;
		FindObjectOfType<PauseView>().showConfirm();
		SoundManager.PlaySound(SoundManager.GameAudio.menuSelect);
	}

	public void restartGame(){
		ScreenManager.loadScene(ScreenManager.CHAR_SELECT);
	}

	public void exitGame(){	
			ScreenManager.loadScene(ScreenManager.TITLE);
	}

	public void exitToTavern(){
			ScreenManager.loadScene(ScreenManager.TAVERN);
	}

	/// <summary>
	/// Value 75 gives an x scale of 0.75; values outside 0–100 are clamped.
	/// </summary>
	public void updateBar(int value, string barname){				
		GameObject gameobject = GameObject.Find(barname);
		Vector3 scaleVect=gameobject.transform.localScale;
		scaleVect.x=Mathf.Clamp(value/100f,0,1);
		gameobject.transform.localScale=scaleVect;
	}

	public void lifeLog(string tag, int i){
	}

	public void debugLog(string str){
	}

	public void chestLog(int level, int delta){
	}

	public void changeColor(int armorlevel, string barname){
		GameObject.Find(barname).GetComponent< tk2dSprite >().SetSprite("lifebar_armor_lvl01");
	}

	/// <summary>
	/// Restores 100 life and calls debitGold(1000) and debitOrb(10) on the player.
	/// </summary>
	void refillLife(){
		Game.playerControl().addLife(100);
		GameModel.GetInstance().player.debitGold(1000);
		GameModel.GetInstance().player.debitOrb(10);
	}
}
