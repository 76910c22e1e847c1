/*
 * Ground fire wave made of three child flames. It advances only every tenth frame: each step runs
 * one base move, jumps the next flame in the cycle 1, 2, 3 forward, replays that flame's animation
 * and shifts the root box collider. Each flame hides itself and disables its collider when its
 * animation ends. The whole shot is destroyed once flame3 passes a side edge, and pause and
 * unpause are forwarded to all three flame animators.
 */
using UnityEngine;

public class Boss7FireShotBehaviour : ShotBehaviour {
	
	private int lifeTimer;
	/// <summary>
	/// Starts at 1 so the first update steps at once; after that it is reset to 10 frames.
	/// </summary>
	private int moveTimer = 1;		
	
	private Transform flame3;
	private Transform flame2;
	private Transform flame1;
	private int next;
	
	private BoxCollider2D boxCollider2D;
	
	public override void onStart() {
		base.onStart();
		
		atkPower = 6;
			
		bottom = convertY(112f);
		
		setY(bottom);
		isPlayerShot = false;		
		
		flame1 = transform.FindChild("flame1");
		flame2 = transform.FindChild("flame2");
		flame3 = transform.FindChild("flame3");
		
		flame1.renderer.enabled = false;
			
		flame2.GetComponent<tk2dSpriteAnimator>().Play();
		flame2.GetComponent<tk2dSpriteAnimator>().AnimationCompleted = hide;
		
		flame3.GetComponent<tk2dSpriteAnimator>().Play();
		flame3.GetComponent<tk2dSpriteAnimator>().AnimationCompleted = hide;
		
		destroyOnPlayer = false;
		
		next = 1;
		
		this.boxCollider2D = GetComponent<BoxCollider2D>();
	}
	
	private void flame() {
		flame1.GetComponent<tk2dSpriteAnimator>().PlayFromFrame(5);
		flame2.GetComponent<tk2dSpriteAnimator>().PlayFromFrame(3);
		flame3.GetComponent<tk2dSpriteAnimator>().PlayFromFrame(1);
	}
	
	private void hide(tk2dSpriteAnimator arg1, tk2dSpriteAnimationClip arg2) {
		arg1.transform.renderer.enabled = false;	
		arg1.transform.collider2D.enabled = false;		
	}
	
	private void setFlameX(int index) {
		
		var flame = transform.FindChild("flame" + index);
		
		var pos = flame.position;
		// Offset is three 0.32 units in the facing direction, so direction.x = -1 moves the flame
		// 0.96 to the left.
		pos.x += (direction.x) * 0.32f * 3;
		flame.position = pos;
		flame.renderer.enabled = true;
		flame.collider2D.enabled = true;
		
		flame.GetComponent<tk2dSpriteAnimator>().PlayFromFrame(0);
		flame.GetComponent<tk2dSpriteAnimator>().AnimationCompleted = hide;
		
		// Shifts the root box collider's centre 0.32 to the left on every step.
		var collPos = boxCollider2D.center;
		collPos.x -= 0.32f;
		boxCollider2D.center = collPos;
	}
	
	public override void onUpdate() {
		
		// base.onUpdate, and with it movement and the base edge checks, runs only on these
		// stepping frames.
		if (--moveTimer == 0) {				
			base.onUpdate();
			
			moveTimer = 10;									
			setFlameX(next);
			
			next++;
			
			if (next > 3)
				next = 1;				
		}
		
		// The bounds test uses flame3's position, not the root transform's.
		if ((flame3.position.x < left) || (flame3.position.x > right))
			Destroy(gameObject);
	}
	
	public override void pause() {
		base.pause();
		
		flame1.GetComponent<tk2dSpriteAnimator>().Pause();
		flame2.GetComponent<tk2dSpriteAnimator>().Pause();
		flame3.GetComponent<tk2dSpriteAnimator>().Pause();
	}
	
	public override void unpause() {
		base.unpause();
		
		flame1.GetComponent<tk2dSpriteAnimator>().Resume();
		flame2.GetComponent<tk2dSpriteAnimator>().Resume();
		flame3.GetComponent<tk2dSpriteAnimator>().Resume();
	}
}
