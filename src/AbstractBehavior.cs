using UnityEngine;

public class AbstractBehavior : MonoBehaviour {
	public bool alive = true;
	public tk2dSpriteAnimator anim;
	// jump physics of the heroes (PlayerControl hides them with its own values)
	protected float deltaSpd;
	protected float jumpspeed;

	private void Start() {
		anim = GetComponent<tk2dSpriteAnimator>();
		onStart();
	}

	private void Update() {
		if (!Game.pause) {
			onUpdate();
			onStuntUpdate();
		}
	}

	public virtual void onStart() {}

	public virtual void onUpdate() {}

	// after onUpdate every unpaused frame, whatever onUpdate skipped (a frozen enemy still counts its mount timer)
	protected virtual void onStuntUpdate() {}

	// called by Game.pause when the game pauses / resumes
	public virtual void pause() {
		if (anim) {
			anim.Pause();
		}
	}

	public virtual void unpause() {
		if (anim) {
			anim.Resume();
		}
	}
}
