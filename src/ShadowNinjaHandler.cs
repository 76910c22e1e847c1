/*
 * Moves a shadow copy of the ninja along positions recorded from the player, a set number of
 * frames behind, and damages every enemy it touches. storePos queues positions while the shadow is
 * active; after the delay set by setdelay, onUpdate takes one queued position per update. visible
 * hides the shadow at once with a blink effect and shows it again after the same delay.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ShadowNinjaHandler : AbstractMoveEntity  {

	/// <summary>
	/// Positions go in through storePos and come out one per update, so the lag stays about as long
	/// as the starting delay.
	/// </summary>
	public Queue<Vector3> prevPos = new Queue<Vector3>();
    private int appearTimer = -1;
    private int nextDelay = 0;
    private bool jump;
    private int delay;
	// Use this for initialization
	public override void onStart () {
		base.onStart();
	}

	public void setdelay(int d) {
        nextDelay = d;
		delay = d;
	}


    Renderer parent() {
		return transform.parent.GetComponent<tk2dSpriteAnimator>().renderer;
    }

	public void storePos(Vector3 position) {
		if (gameObject.activeSelf) {
			prevPos.Enqueue(position);
		}
	}
	
	private void setPosition(Vector3 pos) {
		// The shadow is placed 0.1 further along z than the recorded point and never below height
		// 0.3.
		pos.z += .1f;
		pos.y = Mathf.Clamp(pos.y, .3f, 9999);
		transform.position = pos;
	}

	void hideSprite (tk2dSpriteAnimator arg1, tk2dSpriteAnimationClip arg2) {
		Destroy(arg1.gameObject);
	}
	
	public void visible(bool isVisible) {
		if (gameObject.activeSelf) {
			if (!isVisible) {

				// The blink effect is a separate object that destroys itself when its clip ends.
				var blink = Instantiate(EffectsContainer.Instance.shadowNinja, transform.position, Quaternion.identity) as Transform;
				blink.GetComponent<tk2dSpriteAnimator>().Play("shadow_blink");
				blink.GetComponent<tk2dSpriteAnimator>().AnimationCompleted = hideSprite;
				anim.renderer.enabled = isVisible;
				collider2D.enabled = isVisible;
				// -1 keeps the reappear countdown from reaching zero, since onUpdate only
				// decrements it further.
				appearTimer = -1;
			}
			else {
                appearTimer = delay;
			}
		}
	}
	// Update is called once per frame
	public override void onUpdate () {
        base.onUpdate();

        if (--appearTimer == 0) {
            anim.renderer.enabled = true;
            collider2D.enabled = true;
        }

	    if (--nextDelay <= 0 && prevPos.Count > 0) {
	        setPosition(prevPos.Dequeue());
	    }

	    // Above height 0.4 the shadow plays the teleport clip, and it goes back to walking when it
	    // drops again. jump makes each clip start only once per change.
	    if (transform.position.y > .4f) {
	        if (!jump) {
	            jump = true;
	            anim.Play("shadow_teleport");
	        }
	    }
        else {
            if (jump) {
                jump = false;
                anim.Play("shadow_walk");
            }
        }
	}

    void OnTriggerStay2D(Collider2D otherCollider) {
        // Damage is applied on every frame of contact, not only on the first.
        OnTriggerEnter2D(otherCollider);
    }

    void OnTriggerEnter2D(Collider2D otherCollider) {

        var enemy = otherCollider.gameObject.GetComponent<EnemyBehaviour>();
        if (enemy) {
            enemy.getDamage(transform);
        }
    }
}
