/*
 * Completes quest 179 after more than getTierCount() unpaused seconds between start() and stop().
 */
using UnityEngine;

public class Quest179 : MonoBehaviour {
	
	private bool running = false;
	private float frames;
	private QuestItem item;
	
	void Update () {
		if(!Game.pause && running ){
			frames++;
			// The test is strictly greater, so a tier count of 10 needs more than 600 updates.
			if(frames/60 > item.getTierCount()){
				item.completeTier();
				Destroy(GetComponent<Quest179>());
			}
		}
	}
	
	public void start(){
		running = true;
		frames = 0;
		item = GameModel.GetInstance().quest.getItemById(179);
	}

	/// <summary>
	/// Also clears frames, so a later start() begins from zero.
	/// </summary>
	public void stop(){
		running = false;
		frames = 0;
	}
	
	private void OnDestroy(){
		running = false;
	}
}
