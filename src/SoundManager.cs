/*
 * Static audio helpers over tk2dUIAudioManager: a user mute flag, one looping music track whose
 * position can be saved and restored, one-shot effects, and cached lookups of scene audio
 * components.
 */
using UnityEngine;

public class SoundManager  {
	private static bool mute=false;
	
	public static float Volume=0.35f;
	
	private static GameAudio gameAudio;
	public static GameAudio GameAudio{ 
		get {
			// Found once and cached; the search repeats only while the reference is null.
			if(gameAudio==null){
				gameAudio=GameObject.FindObjectOfType<GameAudio>();
		 	}
			return gameAudio;
		}
	}
	
	private static TitleAudio titleAudio;
	public static TitleAudio TitleAudio{ 
		get {
			if(titleAudio==null){
				titleAudio=GameObject.FindObjectOfType<TitleAudio>();
		 	}
			return titleAudio;
		}
	}
	
	private static TavernAudio tavernAudio;
	public static TavernAudio TavernAudio{ 
		get {
			if(tavernAudio==null){
				tavernAudio=GameObject.FindObjectOfType<TavernAudio>();
		 	}
			return tavernAudio;
		}
	}
	

	
 	public static void setMute(int currentSound){
		// Setting 2 means muted and any other value unmutes; the value is saved either way.
		mute=(currentSound==2);
		if(mute){
			tk2dUIAudioManager.Instance.audio.mute=true;
			}else{
			tk2dUIAudioManager.Instance.audio.mute=false;
			}		
		PrefsManager.saveSound(currentSound);
	}
	
	
	private static float musicPauseTime;
	public static void Pause(){
		// UnPause returns the music to this time and unmutes only if the user has not muted sound.
		musicPauseTime=tk2dUIAudioManager.Instance.AudioSrc.time;
		tk2dUIAudioManager.Instance.audio.mute=true;
			
	}
	
	public static void UnPause(){
		tk2dUIAudioManager.Instance.AudioSrc.time=musicPauseTime;
		if(!mute){
			tk2dUIAudioManager.Instance.audio.mute=false;
		}
	}
	
	
	private static float currentTime;
	public static void PlayLoopSound(AudioClip source){
		tk2dUIAudioManager manager= tk2dUIAudioManager.Instance;
		// Always restarts the loop from the beginning.
		manager.AudioSrc.time=0;
		tk2dUIAudioManager.Instance.PlayLoop(source);	
	}
	
	public static void PlayLoopSound(AudioClip source, bool saveTime, bool restoreTime){
		tk2dUIAudioManager manager= tk2dUIAudioManager.Instance;
		// currentTime is one shared slot: save it when leaving a track and pass restoreTime on
		// return to resume there.
		if(saveTime){
			currentTime=manager.AudioSrc.time;
			}
		if(restoreTime){
			manager.AudioSrc.time=currentTime;
		}
		manager.PlayLoop(source);	
	}	
	
	public static void StopBgSound(){
		tk2dUIAudioManager.Instance.StopLoop();
	}
	
	public static void PlaySound(AudioClip source, float _volume){
	// Effects are dropped, not queued, while muted.
	if(!mute){
		tk2dUIAudioManager.Instance.Play(source,_volume);
	}
	}

	
	public static void PlaySound(AudioClip source){
	if(!mute){
		tk2dUIAudioManager.Instance.Play(source,Volume);
	}
	}
	
	public static void PlayGallopSound(AudioClip source, AudioSource audio){
	if(!mute){
			audio.loop=true;
			audio.clip=source;			
			audio.Play();
		}
	}
	
	public static void StopGallopSound(AudioSource audio){
		audio.Stop();
	}
	
}
