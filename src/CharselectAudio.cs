/*
 * Character-select sound clips; on start it only applies the saved mute setting and stops music.
 */
using UnityEngine;

public class CharselectAudio : AbstractAudio {
	public AudioClip menuSelect;
	public AudioClip shopSelect;
	public AudioClip coinPickup;
}
