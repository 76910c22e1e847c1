using UnityEngine;

public class GameOverConfirmBehavior : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Escape on the game-over confirm returns to the title scene.
		if(Input.GetKeyDown(KeyCode.Escape) && gameObject.activeSelf){
			FindObjectOfType<GuiView>().exitGame();
		}
	}
}
