/*
 * Completes quest 27 when more than getTierCount() seconds pass with no call to EnemyDie. Time
 * counts only while the player object exists and is active.
 */
using UnityEngine;

public class Quest27 : MonoBehaviour {
	
	private bool running = false;
	private float frames;
	private QuestItem item;

	/// <summary>
	/// Each call restarts the interval from zero.
	/// </summary>
	void EnemyDie(Transform enemy){
		frames = 0;
	}

	void Update () {
		if(running && !Game.pause && Game.playerControl()!=null && Game.playerControl().gameObject.activeSelf){
			frames++;
			if(frames/60 > item.getTierCount()){
				item.completeTier();
				Destroy(GetComponent<Quest27>());
			}
		}
	}

	/// <summary>
	/// Counting stops when this component is destroyed, including after completion.
	/// </summary>
	private void OnDestroy(){
		running = false;
	}

	public void start(){
		running = true;
		frames = 0;
		item = GameModel.GetInstance().quest.getItemById(27);
	}
}
