/*
 * Plays a teleport clip at the player's position in two variants. showNoShadow plays once and
 * deactivates the object when the clip ends; show restarts from frame 0, keeps the object active,
 * and lets showNinja1 to showNinja3 flash three shadow copies at rising heights, each fading out
 * in 0.14 seconds.
 */
using UnityEngine;

public class TeleportBehaviour : AbstractBehavior 
{
	private Transform ninja1;
	private Transform ninja2;
	private Transform ninja3;
	private int jumpTimer;
	/// <summary>
	/// Set only by show, which also finds the ninja children, so the showNinja methods never touch
	/// them before they are found.
	/// </summary>
	private bool isShowShadow = false;
	// Use this for initialization
	void Start () 
	{
	}
	

	
	void setY(float y) 
	{
		Vector3 pos = this.ninja1.transform.position;
		pos.y = y;
		this.ninja1.transform.position = pos;
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	void onTeleportComplete(tk2dSpriteAnimator arg1, tk2dSpriteAnimationClip arg2)
	{
		gameObject.SetActive(false);
	}
	
	public void showNoShadow() 
	{
		gameObject.SetActive(true);
		GetComponent<tk2dSpriteAnimator>().Play();
		GetComponent<tk2dSpriteAnimator>().AnimationCompleted = this.onTeleportComplete;

		this.initShadow();
		// With this false the showNinja calls do nothing.
		this.isShowShadow = false;
	}

	void initShadow()
	{
		transform.position = Game.getPlayerPos();
        
		ninja1 = transform.FindChild("ninja1");
		ninja2 = transform.FindChild("ninja2");
		ninja3 = transform.FindChild("ninja3");
        
		ninja1.renderer.enabled = false;
		ninja2.renderer.enabled = false;
		ninja3.renderer.enabled = false;		
	}

	public void show()
	{
		isShowShadow = true;
		gameObject.SetActive(true);
		GetComponent<tk2dSpriteAnimator>().PlayFromFrame(0);
		// Clearing the callback stops a handler left by showNoShadow from deactivating the object.
		GetComponent<tk2dSpriteAnimator>().AnimationCompleted = null;
		this.initShadow();

		// Opacity is reset to full because earlier fades left the shadows transparent.
		ninja1.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 1);
		ninja2.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 1);
		ninja3.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 1);

	}

	public void showNinja1() 
	{
		if (isShowShadow) 
		{
			Vector3 pos = ninja1.localPosition;
			pos.y = 0.2f;
			ninja1.localPosition = pos;
			ninja1.renderer.enabled = true;
			LeanTween.alpha(ninja1.gameObject, 0, 0.14f).setSprite(ninja1.GetComponent<tk2dSprite>());	
		}
	}
	
	public void showNinja2() 
	{
		if (isShowShadow) 
		{
			Vector3 pos = ninja2.localPosition;
			pos.y = 0.8f;
			ninja2.localPosition = pos;
			ninja2.renderer.enabled = true;
			LeanTween.alpha(ninja2.gameObject, 0, 0.14f).setSprite(ninja2.GetComponent<tk2dSprite>());	
		}
	}
	
	public void showNinja3() 
	{
		if (isShowShadow) 
		{
			Vector3 pos = ninja3.localPosition;
			pos.y = 1;
			ninja3.localPosition = pos;
			ninja3.renderer.enabled = true;
			LeanTween.alpha(ninja3.gameObject, 0, 0.14f).setSprite(ninja3.GetComponent<tk2dSprite>());	
		}
	}
}
