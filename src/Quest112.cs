/*
 * Completes quest 112 when the player stays below 50 life for getTierCount() seconds, counted as
 * 60 updates per second. start() must run before the first Update, because Update reads player and
 * item.
 */
using UnityEngine;

public class Quest112 : MonoBehaviour {
	
	private bool running = false;
	private float frames;
	private QuestItem item;
	private PlayerControl player;

	void Update () {
		if(!Game.pause){
			// At exactly 50 life the timer neither starts nor stops.
			if(player.life < 50 && !running){
				frames = 0;
				running = true;
			}
			if(player.life>50){
				running = false;
			}
			if(running){
				frames++;
				if(frames/60 >= item.getTierCount()){
					item.completeTier();
					Destroy(GetComponent<Quest112>());
				}
			}
		}
	}

	public void start(){
		player = Game.playerControl();
		item = GameModel.GetInstance().quest.getItemById(112);
	}

	private void OnDestroy(){
		running = false;
	}
}
