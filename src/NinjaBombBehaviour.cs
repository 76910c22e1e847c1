using UnityEngine;

// Ninja bomb (53): left on the ground where the ninja vanished; it blows up when its fuse ends or an enemy touches it.
// Every few bombs it is a log (isLog) that blows up three times as wide.
public class NinjaBombBehaviour : NinjaShotBehaviour {

	public bool isLog;

	public override void onStart() {
		base.onStart();
		direction = Vector2.zero;
		lifespan = 40;
		anim.Play(isLog ? "log" : "bomb");
	}

	protected override void hit(EnemyBehaviour e) {
		die(null, null);
	}

	public override void die(tk2dSpriteAnimator arg1, tk2dSpriteAnimationClip arg2) {
		if (!alive)
			return;
		alive = false;
		float x = transform.position.x;
		explode(x);
		if (isLog) {
			explode(x - 0.64f);
			explode(x + 0.64f);
		}
		SoundManager.PlaySound(SoundManager.GameAudio.flameExplode);
		base.die(arg1, arg2);
	}
}
