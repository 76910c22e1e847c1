using UnityEngine;

public class Quest179 : MonoBehaviour {
	
	private bool running = false;
	private float startTime;
	private QuestItem item;
	
	void Update () {
		if(!Game.pause && running ){
			startTime++;
			if(startTime/60 > item.getTierCount()){
				item.completeTier();
				Destroy(GetComponent<Quest179>());
			}
		}
	}
	
	public void start(){
		running = true;
		startTime = 0;
		item = GameModel.GetInstance().quest.getItemById(179);
	}

	public void stop(){
		running = false;
		startTime = 0;
	}
	
	private void OnDestroy(){
		running = false;
	}
}
