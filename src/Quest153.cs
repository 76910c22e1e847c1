/*
 * Completes quest 153 if the tamer was mounted at the last saveState call.
 */
using UnityEngine;

public class Quest153 : AbstractQuest {

	private bool mounted;

	public Quest153(int id) : base(id) {
	}
	
	public void handle(){
		if(mounted){
			item().completeTier();
		}
	}

	/// <summary>
	/// Takes a snapshot that a later handle() call reads.
	/// </summary>
	public void saveState(){
		mounted = (Game.playerControl() as TamerControl).mounted;
	}
}
