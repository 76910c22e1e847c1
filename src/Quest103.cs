/*
 * Completes the current tier once pm.slayin has stayed at 2 or more for goal × 60 unpaused frames
 * (a goal of 5 needs 300), then removes itself. start must run before the first Update.
 */
using UnityEngine;

public class Quest103 : MonoBehaviour {

	private bool running;
	private float frames;
	QuestItem item;
	PlayerManager pm;

	// Update is called once per frame
	void Update ()
	{
		if (Game.pause) {
			return;
		}
		if (!running && pm.slayin == 2) {
			frames = 0;
			running = true;
		}
		if (running) {
			frames ++;
			if ((frames / 60f) >= item.getTierCount ()) {
				item.completeTier ();
				Destroy (GetComponent<Quest103> ());
			}
			// Dropping below 2 discards the frames counted so far.
			if (pm.slayin < 2) {
				frames = 0;
				running = false;
			}
		}
	}

	public void start ()
	{
		pm = PlayerManager.Instance;
		item = GameModel.GetInstance ().quest.getItemById (103);
	}

	void OnDestroy ()
	{
		running = false;
	}
}
