/*
 * Moves an entity each update by speed times direction, clamped inside a rectangle, and gives
 * subclasses helpers to test for touching its edges, to set position and scale, and to map input
 * coordinates into world units. onStart must run before movement because it rescales the
 * configured speed, and onUpdate then calls move after the base update each frame. Subclasses
 * change speed, direction and the four bounds to shape their paths.
 */
using UnityEngine;

public class AbstractMoveEntity : AbstractBehavior 
{
    public Vector2 speed = new Vector2(2, 2);
	public Vector2 direction = new Vector2(0, 1);
    public int atkPower = 5;

	/// <summary>
	/// Vertical bounds default to plus or minus 100, while the horizontal ones come from Game;
	/// subclasses widen or move all four.
	/// </summary>
	protected float bottom = -100f;
	protected float top = 100f;
	protected float left = Game.left;
	protected float right = Game.right;
	
	protected string state = "new";
    protected string dieAnim = "die";
    protected string idleAnim = "idle";
	protected string hitAnim = "hit";
    protected float speedMultiplier = 1.0f;
	
	public AbstractMoveEntity () {}
	
	public override void onStart () 
	{
		base.onStart();
		
		// vi toc do tinh theo a pixel / 50
		speed.x /= 50;
		// With the x line above, the default speed (2, 2) becomes (0.04, 0.04) per update.
		speed.y /= 50;		
	}

	protected virtual void move()
	{
        if (!alive) return;
		// make move
		float movingX = speed.x * direction.x * speedMultiplier;
		float movingY = speed.y * direction.y;
		
		Vector3 pos = transform.position;
		// Clamping pins the entity exactly on a bound, e.g. y at 99.98 moving 0.04 up ends at 100,
		// which is what the reach checks below detect.
		pos.x = Mathf.Clamp(transform.position.x + movingX, left, right);
		pos.y = Mathf.Clamp(transform.position.y + movingY, bottom, top);
		transform.position = pos;		
	}

    public override void onUpdate()
    {
        base.onUpdate();
        move();
    }
	
	protected void flip ()
	{
		Vector3 scale = transform.localScale;
		scale.x *= -1;
		transform.localScale = scale;
	}

    public void setX(float x)
    {
        Vector3 pos = transform.position;
        pos.x = x;
        transform.position = pos;
    }

    protected void setScaleX(float x)
    {
        Vector3 scale = transform.localScale;
        scale.x = x;
        this.transform.localScale = scale;        
    }

	protected void setY(float y) 
	{
		Vector3 pos = transform.position;
		pos.y = y;
		transform.position = pos;
	}

    protected void setXY(float x, float y)
    {
        setX(x);
        setY(y);
    }
	
	/// <summary>
	/// True only while pinned on the right bound and still heading right; the 0.001 tolerance
	/// absorbs float error left by clamping.
	/// </summary>
	protected bool reachRight() 
	{
		return (Mathf.Abs(transform.position.x - right) < 0.001 && direction.x > 0);
	}

    protected bool reachLeft() 
	{
		return (Mathf.Abs(transform.position.x - left) < 0.001 && direction.x < 0);
	}

    protected bool reachRightTop() 
	{
        // Corner checks allow 0.01 on y but 0.001 on x, and the direction test uses only
        // direction.x.
        return ((Mathf.Abs(transform.position.y - top) < 0.01 && Mathf.Abs(transform.position.x - right) < 0.001) ? direction.x > 0 : false);
	}

    protected bool reachRightBottom()
    {
        return ((Mathf.Abs(transform.position.y - bottom) < 0.01 && Mathf.Abs(transform.position.x - right) < 0.001) ? direction.x > 0 : false);        
    }

    protected bool reachLeftTop()
    {
        return ((Mathf.Abs(transform.position.y - top) < 0.01 && Mathf.Abs(transform.position.x - left) < 0.001) ? direction.x < 0 : false);
    }

    protected bool reachLeftBottom()
    {
        return ((Mathf.Abs(transform.position.y - bottom) < 0.01 && Mathf.Abs(transform.position.x - left) < 0.001) ? direction.x < 0 : false);
    }

    protected bool reachBottom()
    {
        return (Mathf.Abs(transform.position.y - bottom) < 0.001 && direction.y < 0);
    }

    protected bool reachTop()
    {
        return (Mathf.Abs(transform.position.y - top) < 0.001 && direction.y > 0);
    }

    /// <summary>
    /// Maps an input x to world x at 50 input units per world unit, shifted by 4.8 and by half the
    /// sprite width, e.g. 240 with no sprite gives 0.
    /// </summary>
    protected float convertX(float _x)
    {
        return _x / 50 - 4.8f + getHalfWidth();
    }

    /// <summary>
    /// The y axis is flipped: 128 maps to 0 before half the sprite height is subtracted, and larger
    /// inputs land lower.
    /// </summary>
    protected float convertY(float _y) 
    {
        return (128 - _y) / 50 - getHalfHeight();
    }

    protected float getHalfWidth()
    {
        // With no animator both half sizes are 0, so the conversions use the raw point.
        if (anim)
        {
            return anim.Sprite.GetBounds().size.x / 2;  
        }

        return 0;
    }

    protected float getHalfHeight()
    {
        if (anim) 
        {          
          return anim.Sprite.GetBounds().size.y / 2;  
        }
        return 0;
    }
   	
}
