/*
 * Tavern sound clips. On start, after the base class mutes and stops music, the theme loops.
 */
using UnityEngine;

public class TavernAudio : AbstractAudio {
	public AudioClip theme;
	public AudioClip bg1;
	public AudioClip bg2;
	public AudioClip shopSelect;
	public AudioClip shopBuy;
	public AudioClip shopExit;
	public AudioClip hurt;

	protected override void onStart() {
		base.onStart();
		SoundManager.PlayLoopSound(theme);
	}
}
