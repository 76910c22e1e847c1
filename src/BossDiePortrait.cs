/*
 * Slides the player's portrait in from the right and back out, moving it by speed each update and
 * changing speed by delta.
 */
using UnityEngine;

public class BossDiePortrait : MonoBehaviour
{
	private float speed;
	private float delta;
	private bool startMove;
	
	public BossDiePortrait()
	{
	}
	
	// Use this for initialization
	void Start () 
	{	
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (startMove)
		{
			this.setX(transform.position.x + speed);
			speed += delta;
			// On show, speed rises from -0.6 by 0.02 per update, so the slide slows and ends about
			// 30 updates later; on hide speed only grows more negative, so only stop ends it.
			if (speed > 0) startMove = false;
		}
	}
	
	public void setX(float x)
    {
        Vector3 pos = transform.position;
        pos.x = x;
        transform.position = pos;
    }
	
	public void show()
	{
		this.transform.GetComponent<tk2dSprite>().SetSprite("portrait_" + Game.player);
		this.setX(6.12f);
		this.speed = -0.6f;
		this.delta = 0.02f;
		this.startMove = true;
	}
	
	public void hide()
	{
		this.speed = -0.04f;
		this.delta = -0.02f;
		this.startMove = true;
	}
	
	public void stop()
	{
		this.startMove = false;
	}
}
