/*
 * A star with two modes: moveSin rises to a target point, wobbling around its x and leaving fading
 * stars, then reports to the quest view; moveFade drifts and fades, ending at a random point below
 * when heading down.
 */
using UnityEngine;

public class FlyingStarEffect : AbstractMoveEntity 
{
	private bool moveOnSin;
	private bool moveWithFade;
	
	private int angle;
	private int tail;
	
	StarManager starManager;
	QuestView questView;
	
	public FlyingStarEffect ()
	{
	}
	
	public override void onStart()
    {
        base.onStart();
		starManager = StarManager.Instance;
    }
    
    public override void onUpdate()
    {
    	base.onUpdate();
    	
		// Unity defers Destroy to the end of the frame, so the mode code below still runs in this
		// update.
		if (this.reachTop())
		{
			if (moveOnSin)
			{
				this.questView.starFinish();
			}
			Destroy(this.gameObject);
		}
		
		if (moveOnSin)
		{
			this.setX(right + Mathf.Sin((angle++) * 0.1f) * 0.1f);

			if (angle % tail == 0) starManager.createFadeStar(this.transform.position);
			
			if (questView != null)
			{
				// At a timerDelta of 1 this gives 0.06 per update and a trail star every 3 steps.
				this.speed.y = 3f * this.questView.timerDelta / 50f;
				tail = Mathf.CeilToInt(3 / (questView.timerDelta));
			}
		}

		if (moveWithFade)
		{
			Color color = this.GetComponent<tk2dSprite>().color;
			color.a -= 0.03f;
			this.GetComponent<tk2dSprite>().color = color;

			if (this.reachBottom())
			{
				Destroy(this.gameObject);
			}
		}
    }
    
    public void moveSin(float x, float y) 
    {
		this.speed.y = 3;
    	this.direction.y = 1;
    	this.direction.x = 0;
    	this.moveOnSin = true;
    	
    	this.top = y;
    	this.right = x;
    	
    	this.angle = 0;
    	tail = 3;
    	questView = GameObject.FindObjectOfType<QuestView>();
    }

    public void moveFade(int dirY) 
    {
		this.speed.y = 1;
		// The integer overload gives -2, -1, 0 or 1, so some stars move left although direction.x
		// is 1.
		this.speed.x = Random.Range(-2, 2);
    	this.direction.y = dirY;
    	this.direction.x = 1;
    	this.moveWithFade = true;

        if (dirY < 0)
            this.bottom = this.transform.position.y - Random.Range(0.3f, 0.6f);

        this.right += 10;
    }
}
