/*
 * Shows a mud patch for a set number of updates, then plays a mudworm clip and hides. setParent
 * must run first to record the parent, the grandparent to move under while shown, and the local y
 * to restore afterwards.
 */
using UnityEngine;

public class MudBehaviour : AbstractBehavior 
{
	private Transform prevparent;
	private float prevY;
	private Transform newparent;
	int lifeSpan = -1;
	
	public MudBehaviour() 
	{
	}
		
	public void show(int time, int delay)
	{
		renderer.enabled = true;
		gameObject.GetComponent<tk2dSpriteAnimator>().Play("mud");
		if (newparent) 
		{
			transform.parent = newparent;
		}
		
		// E.g. time 120 and delay 20 give 100 updates; only a positive result ever reaches 0 in
		// the countdown.
		this.lifeSpan = time - delay;
		
	}
	
	public override void onUpdate ()
	{
		base.onUpdate ();
		
		if (renderer.enabled) 
		{
			if (--lifeSpan == 0) 
			{				
				gameObject.GetComponent<tk2dSpriteAnimator>().Play("mudworm");
				gameObject.GetComponent<tk2dSpriteAnimator>().AnimationCompleted = this.destroy;

			}
		}
	}
	
	private void destroy(tk2dSpriteAnimator arg1, tk2dSpriteAnimationClip arg2)
	{
		renderer.enabled = false;			
		
		if (newparent) 
		{
			transform.parent = prevparent;
			Vector3 pos = transform.localPosition;
			pos.y = prevY;
			transform.localPosition = pos;
		}
		
	}
	
	public void setParent(Transform parent)
	{
		this.prevparent = parent;
		newparent = parent.parent;
		prevY = transform.localPosition.y;
	}
}
