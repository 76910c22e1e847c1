/*
 * Steps quest 156 for each ghost kill; any other kill resets it.
 */
using UnityEngine;

public class Quest156 : AbstractQuest {
	int count = 0;
	
	public Quest156(int id) : base(id) {
	}
	
	public void handle(string name){		
		if(name.IndexOf("e_ghost")>-1){
			item().doStep();
		}else{
			reset();
		}
	}
}
