using UnityEngine;

// The Android back key (Escape) in the credits, the intro and the graveyard: back to the scene they were opened from.
public class BackKeyBehaviour : MonoBehaviour {

	void Update () {
		if (Input.GetKeyDown(KeyCode.Escape)) {
			ScreenManager.loadPrevScene();
		}
	}
}
