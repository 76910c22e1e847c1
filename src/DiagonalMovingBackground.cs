/*
 * Scrolls a background diagonally. Every frame it moves 0.01 units right and 0.01 down, and each
 * axis wraps back on its own once it passes a fixed limit.
 */
using UnityEngine;


public class DiagonalMovingBackground : MonoBehaviour
{
	private float vx = -0.01f;
	private float vy = 0.01f;

	private void Start ()
	{
	}
	
	private void Update ()
	{	    
        Vector3 position = transform.position;
        // Subtracting the negative vx moves right, and subtracting the positive vy moves down. The
        // steps are per frame, not scaled by time.
        position.x = transform.position.x - vx;
        position.y = transform.position.y - vy;

        if (position.x > 7.1f) {
            position.x = -19.1f;
        }

        if (position.y < -7.8f) {
            position.y = -3.5f;
        }
        
        transform.position = position;
	}
}
