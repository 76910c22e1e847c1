/*
 * Shrinks a light's width at a growing rate and deactivates it once thin.
 */
using UnityEngine;

public class Boss8LightBehaviour : AbstractBehavior 
{
	private float delta;

	public override void onUpdate () 
	{
		base.onUpdate ();	
		
		this.setScaleX(transform.localScale.x - delta / 2);
		// After show, x scale goes from 0.5 to 0.4975 while delta rises to 0.01; delta caps at
		// 0.1, so each step shrinks by at most 0.05.
		delta = Mathf.Clamp(delta + 0.005f, 0, 0.1f);
		
		if (transform.localScale.x < 0.01f)
		{
			gameObject.SetActive(false);
		}
	}
	
	private void setScaleX(float x)
    {
        Vector3 scale = transform.localScale;
        scale.x = x;
        this.transform.localScale = scale;        
    }
    
    public void show()
    {
    	this.delta = 0.005f;
    	this.setScaleX(0.5f);
    }
    
}
