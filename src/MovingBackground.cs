using UnityEngine;

public class MovingBackground : MonoBehaviour {

	private float vx = 0.04f;
	// Use this for initialization
	void Start () {	
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 position = transform.position;
		position.x = transform.position.x - vx;
		// Scrolls left 0.04 per frame. Past -17.1 it jumps back to 5.69, a loop of 22.79 units.
		if (position.x < -17.1f) {
			position.x = 5.69f;
		}
		transform.position = position;
	}
}
