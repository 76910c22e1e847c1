using UnityEngine;

public class AbstractAudio : MonoBehaviour {
	private void Start() {
		onStart();
	}

	// each scene starts silent with the saved sound option; subclasses start their music
	protected virtual void onStart() {
		SoundManager.setMute(PrefsManager.getSound());
		SoundManager.StopBgSound();
	}
}
