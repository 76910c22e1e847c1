/*
 * Adds two clips set in the editor, menu select and fame blip, to AbstractAudio.
 */
using UnityEngine;

public class OptionsAudio : AbstractAudio {
	public AudioClip menuSelect;
	public AudioClip fameBlip;
}
