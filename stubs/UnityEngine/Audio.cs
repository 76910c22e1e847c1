// Stand-in for the Unity 4 engine (UnityEngine): sound is printed, not played; see README.
namespace UnityEngine {
	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool loop;
		public bool mute;
		public float time;

		// "sound: NAME", or "music: NAME" for a loop; nothing when muted
		public void Play() {
			if (clip != null && !mute) Engine.log((loop ? "music: " : "sound: ") + clip.name);
		}

		/// <summary>
		/// Does nothing here; Unity stops the clip.
		/// </summary>
		public void Stop() {
		}
	}
}
