/*
 * Plays the clip named in clip once, destroys the object when it ends, and damages each enemy its
 * trigger collider touches.
 */
using UnityEngine;

public class ExplosionBehaviour : AbstractBehavior
{
	public string clip;

	public ExplosionBehaviour()
	{
	}

	// Use this for initialization
	void Start () 
	{
		GetComponent<tk2dSpriteAnimator>().Play(clip);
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

	protected virtual void onEnemy (EnemyBehaviour enemy)
	{
		// affectedSpell is set to -1 before getDamage runs; subclasses override onEnemy to change
		// a hit.
		enemy.affectedSpell = -1;
		enemy.getDamage(transform);
	}

    void OnTriggerEnter2D(Collider2D otherCollider)
    {
        EnemyBehaviour enemy = otherCollider.gameObject.GetComponent<EnemyBehaviour>();
        if (enemy != null)
        {
			onEnemy(enemy);            
        }
    }
    void OnTriggerStay2D(Collider2D otherCollider)
    {
		// Stay repeats the enter handling, so an overlapping enemy is hit on every physics step.
		OnTriggerEnter2D(otherCollider);
	}
}
