// Stand-in for the game's modified tk2dUIAudioManager (2D Toolkit): prints sounds and music instead of playing them; see README.
using UnityEngine;

// One-shot sounds plus a looping music channel on its AudioSource; the scene holds one, else one is made on demand.
public class tk2dUIAudioManager : MonoBehaviour {
	static tk2dUIAudioManager instance;

	public static tk2dUIAudioManager Instance {
		get {
			if (instance == null) instance = FindObjectOfType<tk2dUIAudioManager>();
			if (instance == null) {
				GameObject go = new GameObject("tk2dUIAudioManager");
				DontDestroyOnLoad(go);
				instance = go.AddComponent<tk2dUIAudioManager>();
			}
			return instance;
		}
	}

	// the source sits on this object, so the Component shortcut `audio` reaches it too
	public AudioSource AudioSrc { get { return GetComponent<AudioSource>(); } }

	void Awake() {
		if (AudioSrc == null) gameObject.AddComponent<AudioSource>();
	}

	public void Play(AudioClip clip, float volume) {
		if (clip != null && !AudioSrc.mute) Engine.log("sound: " + clip.name);
	}

	public void PlayLoop(AudioClip clip) {
		AudioSrc.clip = clip;
		AudioSrc.loop = true;
		AudioSrc.Play();
	}

	public void StopLoop() {
		AudioSrc.Stop();
	}
}
