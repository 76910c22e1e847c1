/*
 * Sways a star and a castle child back and forth horizontally between fixed x bounds each frame.
 * bump() schedules a short downward settle tween for both, starting from 0.1 units higher.
 */
using UnityEngine;

public class BackBehaviour : MonoBehaviour {

	// Use this for initialization
	Transform star;
	Transform castle;
	
	float starSpeed =  0.001f;
	float castleSpeed = 0.0012f;
	int bumpTimer = -1;

	void Start () {
		castle = transform.FindChild("castle");
		star = transform.FindChild("star");
	}
	
	// Update is called once per frame
	void Update () {
		updateX(star, star.position.x + starSpeed);
		// Reversing only while still heading past the bound keeps the speed from flipping every
		// frame while the sprite sits outside it.
		if (star.position.x > -3.4f && starSpeed > 0){
			starSpeed *= -1;
		}
		if (star.position.x < -3.6f && starSpeed < 0) {
			starSpeed *= -1;
		}

		updateX(castle, castle.position.x + castleSpeed);
		if (castle.position.x > 2.9f && castleSpeed > 0) {
			castleSpeed *= -1;
		}
		if (castle.position.x < 2.7f && castleSpeed < 0) {
			castleSpeed *= -1;
		}

		// Post-decrement: bump() sets 30, so the tweens fire 30 updates later; otherwise the timer
		// stays negative.
		if ((bumpTimer --) == 0) {
			iTween.MoveFrom(star.gameObject, iTween.Hash("y",star.position.y + 0.1f, "time", 0.2f, "delay", 0f));
			iTween.MoveFrom(castle.gameObject, iTween.Hash("y",castle.position.y + 0.1f, "time", 0.2f, "delay", 0f));
		}
	}

	void updateX(Transform t, float x) {
		Vector3 position = t.position;
		position.x = x;
		t.position = position;
	}

	public void bump() {
		bumpTimer = 30;
	}
}
