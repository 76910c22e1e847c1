/*
 * Keeps a blood effect hidden for its first update, then plays the blood clip, drifts it up and
 * right at a random rate, and destroys it when the clip ends.
 */
using UnityEngine;

public class BloodBehaviour : MonoBehaviour 
{
	tk2dSpriteAnimator anim;
	float speedX = 0.05f;
	float speedY = 0.01f;
    int delay = 2;
	// Use this for initialization
	void Start () 
	{
		speedX = Random.Range(0.04f, 0.06f);
		speedY = Random.Range(0.01f, 0.015f);
		anim = GetComponent<tk2dSpriteAnimator>();

		anim.renderer.enabled = false;
	}
	
	void onComplete(tk2dSpriteAnimator arg1, tk2dSpriteAnimationClip arg2)
	{
		Destroy(this.gameObject);
	}

	// Update is called once per frame
	void Update () 
	{
	    // Starting from 2, the first update leaves 1, the second reaches 0 and starts the clip,
	    // and drifting begins on the third.
	    if (--delay == 0)
        {
			anim.Play("blood");
			anim.AnimationCompleted = this.onComplete;
			anim.renderer.enabled = true;		
	    }

        if (delay < 0)
        {
            Vector3 pos = transform.position;
            pos.x += speedX;
            pos.y += speedY;
            transform.position = pos;            
        }
	}
}
