/*
 * Completes quest 151 after the tamer stays unmounted for getTierCount() seconds in a row.
 * Mounting sets the timer back to zero.
 */
using UnityEngine;

public class Quest151 : MonoBehaviour {

	private bool running = false;
	private float frames;
	private QuestItem item;
	private TamerControl tamer;

	void Update () {
		if(!Game.pause){
			if(tamer.mounted){
				frames = 0;
				running = false;
			}else{
				running = true;
			}
			if(running){
				frames++;
				if(frames/60 >= item.getTierCount()){
					item.completeTier();
					Destroy(GetComponent<Quest151>());
				}
			}
		}
	}
	
	public void start(){
		// The player must be a TamerControl; otherwise tamer is null and Update fails.
		tamer = Game.playerControl() as TamerControl;
		item = GameModel.GetInstance().quest.getItemById(151);
		running = true;
		frames = 0;
	}
	
	private void OnDestroy(){
		running = false;
	}
}
