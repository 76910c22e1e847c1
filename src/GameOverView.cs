/*
 * Shows the end-of-run screen: fades in the game-over label, then either lets a click return to
 * the title (boss rush) or reveals the fame-point panel. A frame countdown in onUpdate later opens
 * the quest panel. It subscribes to the player's FP binding in onStart and unsubscribes in
 * OnDestroy, keeping the fame label current. Rewards come in through updateFP, which starts
 * star-burst coroutines and shows the added points.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameOverView : AbstractView {


	/// <summary>
	/// Frames until the quest panel opens; -1 in boss rush only counts down further, so it never
	/// reaches 0.
	/// </summary>
	public int showQuestTimer;
	/// <summary>
	/// Set by hideLabel in boss rush; any click then loads the title screen.
	/// </summary>
	bool exitOnClick;
	StarManager starManager;
	/// <summary>
	/// Star bursts done in the current showRandomStars chain.
	/// </summary>
	int totalExplosion;

	
	public override void onStart(){
		base.onStart();
		GameModel.GetInstance().player.FPBinding += onFPChange;
		
		GameModel.GetInstance().player.setDefaultValueForBinding();	
		
		visible("lblAddedFP",false); 	
		starManager = FindObjectOfType<StarManager>();
	}


	void OnDestroy(){
		GameModel.GetInstance().player.FPBinding -= onFPChange;//always unassign when the gameobject is destroyed
	}


	private void onFPChange(int famePoints){
		updateText("lblFamePoints", famePoints.ToString());
	}

	/// <summary>
	/// Opens the quest list and hides the game-over label it replaces.
	/// </summary>
	void showQuests(){
		//update quest
		transform.FindChild("questspanel").gameObject.GetComponent<QuestView>().showInGameOver();
		transform.FindChild("lblGameOver").gameObject.SetActive(false);
	}

	public override void onUpdate(){
		base.onUpdate();
		if(exitOnClick && Input.GetMouseButtonDown(0)){
			ScreenManager.loadScene(ScreenManager.TITLE);
		}

		if(--showQuestTimer==0){
			showQuests();
		}
	}

	/// <summary>
	/// Runs when the label fade-in ends, one second after show plus one second of fading.
	/// </summary>
	void hideLabel(){
		if(Game.isBossRush){
			exitOnClick=true;	
		} else {
			 transform.FindChild("bg_fame").gameObject.SetActive(true);
			FindObjectOfType<BGFameView>().show();

			transform.FindChild("bottom_black").gameObject.SetActive(true);
		

			transform.FindChild("top_black").gameObject.SetActive(true);
			transform.FindChild("lblFamePoints").gameObject.SetActive(true);
			transform.FindChild("fp_icon").gameObject.SetActive(true);
		}

		if(GameObject.Find("lifebar")){
			GameObject.Find("lifebar").SetActive(false);
		}
		
	}

	/// <summary>
	/// Each call adds one to the stored game-over count and resets the label to fully transparent
	/// before fading it in.
	/// </summary>
	public void show(){	
		if(Game.RateCounter>0){
			Game.RateCounter--;
		}
		int gameOvers = PlayerPrefs.GetInt(AdManager.GAME_OVER, 0);
		PlayerPrefs.SetInt(AdManager.GAME_OVER, gameOvers+1);
		gameObject.SetActive(true);
		transform.FindChild("lblGameOver").gameObject.SetActive(true);
		GameObject lblGameOver = transform.FindChild("lblGameOver").gameObject;
		lblGameOver.GetComponent< tk2dSprite >().color = new Color(1f, 1f, 1f, 0f);

		LeanTween.alpha(lblGameOver, 1f, 1f).setSprite(lblGameOver.GetComponent< tk2dSprite >()).setOnComplete(hideLabel).setDelay(1f);

		transform.FindChild("bg_fame").gameObject.SetActive(false);
		transform.FindChild("questspanel").gameObject.SetActive(false);
		transform.FindChild("confirm").gameObject.SetActive(false);

		// About 3000 frames before quests appear outside boss rush.
		showQuestTimer=Game.isBossRush?-1:3000;

		transform.FindChild("bottom_black").gameObject.SetActive(false);
	

		transform.FindChild("top_black").gameObject.SetActive(false);
		transform.FindChild("lblFamePoints").gameObject.SetActive(false);
		transform.FindChild("fp_icon").gameObject.SetActive(false);

	}

	public void showConfirm(){

		AdManager.showGameOver();

		transform.FindChild("confirm").gameObject.SetActive(true);
		FindObjectOfType<BGFameView>().gameObject.SetActive(false);
	}	

	/// <summary>
	/// Fires two bursts at the same spot, then shows the quest reward.
	/// </summary>
	IEnumerator showFP(int i){
		starManager.starExplosion( new Vector3(3.5f,2.3f,-4f), 3f,0);
		yield return new WaitForSeconds (0.005f);
		starManager.starExplosion( new Vector3(3.5f,2.3f,-4f), 3f,10);

		int rank = quests.getQuestByPos(i).getRank();

		// Triangular reward, e.g. rank 3 gives 3*4/2*50 = 300.
		int sum=rank*(rank+1)/2*50;
		GameModel.GetInstance().player.debitFM(sum);
		updateText("lblAddedFP","+"+sum);
		visible("lblAddedFP",true);

		// The label stays up for 1.5 seconds divided by the quest panel's timerDelta.
		yield return new WaitForSeconds (1.5f/transform.FindChild("questspanel").gameObject.GetComponent<QuestView>().timerDelta);
		visible("lblAddedFP",false);

	}

	/// <summary>
	/// Each run counts one burst and starts another until five have fired.
	/// </summary>
	IEnumerator showRandomStars(){
		yield return new WaitForSeconds (0.01f);
		starManager.starExplosion( new Vector3(Random.Range(-3f,3f),Random.Range(0f,2f),-4f), 2f,Random.Range(5,10));
		totalExplosion++;
		if(totalExplosion<5){
			StartCoroutine( showRandomStars());
		}
	}

	/// <summary>
	/// The counter is reset before showRandomStars starts, so each reward gives five random bursts.
	/// </summary>
	void updateFP(int i){
		
		StartCoroutine(showFP(i));
		totalExplosion=0;
		StartCoroutine(showRandomStars());
		
	}
}
