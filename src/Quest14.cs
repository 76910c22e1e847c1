using UnityEngine;

public class Quest14 : MonoBehaviour {
	
	private bool running = false;
	private float startTime;
	private QuestItem item;

	void Update () {
		if(running && !Game.pause){
			startTime++;
			if(startTime/60 > 60*item.getTierCount()){
				item.completeTier();
				Destroy(GetComponent<Quest14>());
			}
		}
	}

	public void start(){
		running = true;
		startTime = 0;
		item = GameModel.GetInstance().quest.getItemById(14);
	}

	private void OnDestroy(){
		running = false;
	}
}
