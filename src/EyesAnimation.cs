/*
 * Makes an eye sprite blink now and then. It stays hidden for a random 120..479 frames, then shows
 * and plays its tk2d animation once. When the animation finishes, onComplete hides it and draws a
 * new delay.
 */
using UnityEngine;

public class EyesAnimation : MonoBehaviour {

    private int openTimer;
    private tk2dSpriteAnimator anim;

	// Use this for initialization
	void Start () {
        transform.renderer.enabled = false;
	    openTimer = 120 + Random.Range(0, 360);
        anim = gameObject.GetComponent<tk2dSpriteAnimator>();
	}
	
    private void onComplete(tk2dSpriteAnimator arg1, tk2dSpriteAnimationClip arg2) {
        transform.renderer.enabled = false;
        openTimer = 120 + Random.Range(0, 360);
    }
	// Update is called once per frame
	void Update () {
	    // The check is for exactly zero. After firing, the counter keeps going negative until
	    // onComplete resets it, so the clip is not restarted while it plays.
	    if (--openTimer == 0) {
	        transform.renderer.enabled = true;
	        anim.Play();
	        anim.AnimationCompleted = onComplete;	        
	    } 
	}
}
