/*
 * One star of a firework burst: it waits delay ticks, then appears, fades out over one second and
 * travels from its start toward a point radius away at angle, being destroyed after 60 ticks.
 * Timing is scaled by the quest view's timerDelta.
 */
using UnityEngine;

public class FireworkStar : AbstractMoveEntity 
{
    private bool moveOnSin;
    private bool moveWithFade;
   
    private int tail;
    StarManager starManager;
    QuestView questView;
    public int delay { get; set; }
    public float angle { get; set; }
    public float radius { get; set; }

    float t;
    Vector2 basespeed;
    
    tk2dSprite spr;

	public FireworkStar () 
	{
	}

    public override void onStart()
    {
        base.onStart();

		starManager = StarManager.Instance;
        questView = GameObject.FindObjectOfType<QuestView>();

        spr = GetComponent<tk2dSprite>();
        spr.scale = new Vector3(2, 2, 1);
       
        // Sine drives x and cosine drives y, so angle 0 points straight up; e.g. radius 3 at angle
        // 0 targets 3 units above.
        float y = transform.position.y + radius * Mathf.Cos(angle);
        float x = transform.position.x + radius * Mathf.Sin(angle);
        
        t = 60;        

        // Per-tick speed covers the distance in 60 ticks and overwrites the value base.onStart
        // divided.
        speed.x = Mathf.Abs((x - transform.position.x) / (t));
        speed.y = Mathf.Abs((y - transform.position.y) / (t));

        basespeed = speed;

        direction.x = x > transform.position.x ? 1 : -1;
        direction.y = y >= transform.position.y ? 1 : -1;

        transform.renderer.enabled = false;

        // Bounds are widened by 10 so the clamp in move does not stop the star short.
        left -= 10;
        right += 10;
        top += 10;
        bottom -= 10;
    }
	

    public override void onUpdate()
    {
        if (delay < 0)
        {
            base.onUpdate();

            speed.x = basespeed.x * questView.timerDelta;
            speed.y = basespeed.y * questView.timerDelta;
            
            t -= questView.timerDelta;
            if (t < 0)
            {
                Destroy(gameObject);
            }
        }

        delay -= questView.timerDelta;
        if (!transform.renderer.enabled && delay < 0)
        {
            transform.renderer.enabled = true;
			LeanTween.alpha(gameObject, 0, 1).setSprite(spr);  
        }
    }

}
