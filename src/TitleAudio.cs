/*
 * Adds two clips set in the editor, menu select and coin pickup, to AbstractAudio.
 */
using UnityEngine;

public class TitleAudio : AbstractAudio {
	public AudioClip menuSelect;
	public AudioClip coinPickup;
}
