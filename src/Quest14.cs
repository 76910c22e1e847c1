/*
 * Completes quest 14 once start() has run and the game has stayed unpaused for more than 60 times
 * getTierCount() seconds.
 */
using UnityEngine;

public class Quest14 : MonoBehaviour {
	
	private bool running = false;
	private float frames;
	private QuestItem item;

	void Update () {
		if(running && !Game.pause){
			frames++;
			// With a tier count of 2, this needs frames/60 above 120, which is more than 7200
			// updates.
			if(frames/60 > 60*item.getTierCount()){
				item.completeTier();
				Destroy(GetComponent<Quest14>());
			}
		}
	}

	public void start(){
		running = true;
		frames = 0;
		item = GameModel.GetInstance().quest.getItemById(14);
	}

	private void OnDestroy(){
		running = false;
	}
}
