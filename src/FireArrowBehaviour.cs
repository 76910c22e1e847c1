using UnityEngine;

public class FireArrowBehaviour : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
		// Plays the default clip, and the object destroys itself when it finishes.
		GetComponent<tk2dSpriteAnimator>().Play();
		GetComponent<tk2dSpriteAnimator>().AnimationCompleted = this.onComplete;
	}
	
	void onComplete(tk2dSpriteAnimator arg1, tk2dSpriteAnimationClip arg2)
	{
		Destroy(this.gameObject);
	}
	
	// Update is called once per frame
	void Update () 
	{
	}	
}
