/*
 * A credits sound clip; on start it only applies the mute setting and stops music.
 */
using UnityEngine;

public class CreditsAudio : AbstractAudio {
	public AudioClip puddleSplash;
}
