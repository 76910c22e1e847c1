using UnityEngine;

public class Quest151 : MonoBehaviour {

	private bool running = false;
	private float startTime;
	private QuestItem item;
	private TamerControl pm;

	void Update () {
		if(!Game.pause){
			if(pm.mounted){
				startTime = 0;
				running = false;
			}else{
				running = true;
			}
			if(running){
				startTime++;
				if(startTime/60 >= item.getTierCount()){
					item.completeTier();
					Destroy(GetComponent<Quest151>());
				}
			}
		}
	}
	
	public void start(){
		pm = (PlayerControl)Game.playerControl() as TamerControl;
		item = GameModel.GetInstance().quest.getItemById(151);
		running = true;
		startTime = 0;
	}
	
	private void OnDestroy(){
		running = false;
	}
}
