/*
 * Bobs this object up and down forever. moveTop and moveBack each start a 0.65 s eased iTween move
 * of 0.25 units, and each names the other as its onComplete callback.
 */
using UnityEngine;

public class ArrowAnimation : MonoBehaviour {

	// Use this for initialization
	void Start () {
        moveTop();
	}
	
	void moveTop() {
        iTween.MoveBy(gameObject, iTween.Hash("x", 0, "y", -0.25f, "onComplete", "moveBack", 
            "time", 0.65f, "easetype", iTween.EaseType.easeInOutSine));
    }
    
    void moveBack() {
        iTween.MoveBy(gameObject, iTween.Hash("x", 0, "y", 0.25f, "onComplete", "moveTop", 
            "time", 0.65f, "easetype", iTween.EaseType.easeInOutSine));
    }
	void Update () {
		
	}
}
