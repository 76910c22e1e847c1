// Stand-in for 2D Toolkit (tk2d) sprite animation: clips are placeholders (name, frame count, fps, wrap mode); see README.
using System;
using UnityEngine;

[Serializable]
public class tk2dSpriteAnimationClip {
	/// <summary>
	/// Only Loop and Once; tk2d's clips also have PingPong and other wrap modes.
	/// </summary>
	public enum WrapMode { Loop, Once }
	public string name;
	public int frameCount;
	public float fps;
	public WrapMode wrapMode;
	// frames that fire AnimationEventTriggered when reached
	public int[] eventFrames = new int[0];

	public tk2dSpriteAnimationClip(string name, int frames, float fps, WrapMode mode) {
		this.name = name;
		frameCount = frames;
		this.fps = fps;
		wrapMode = mode;
	}
}

// The clip library (a component in tk2d; here a plain object the scene gives each animator; Instantiate copies the reference).
[Serializable]
public class tk2dSpriteAnimation {
	public tk2dSpriteAnimationClip[] clips;

	public tk2dSpriteAnimation(params tk2dSpriteAnimationClip[] clips) {
		this.clips = clips;
	}

	public tk2dSpriteAnimationClip GetClipByName(string name) {
		foreach (tk2dSpriteAnimationClip c in clips) {
			if (c.name == name) return c;
		}
		return null;
	}
}

public class tk2dSpriteAnimator : MonoBehaviour {
	public tk2dSpriteAnimation Library;
	public string defaultClipName;
	public bool playAutomatically;
	public bool Paused;
	public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip> AnimationCompleted;
	public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip, int> AnimationEventTriggered;

	tk2dSpriteAnimationClip clip;
	bool playing;
	float time; // in frames
	int reached; // last absolute frame whose events were fired
	int generation; // bumped by every (re)start, so callbacks that play stop the old loop

	public tk2dSpriteAnimationClip CurrentClip { get { return clip; } }
	public bool Playing { get { return playing; } }
	public int CurrentFrame { get { return clip == null ? 0 : Math.Min((int)time, clip.frameCount - 1); } }

	public tk2dBaseSprite Sprite {
		get {
			tk2dBaseSprite s = GetComponent<tk2dBaseSprite>();
			return s != null ? s : gameObject.AddComponent<tk2dSprite>();
		}
	}

	void Start() {
		if (playAutomatically && clip == null) Play(defaultClipName);
	}

	public tk2dSpriteAnimationClip GetClipByName(string name) {
		return Library == null ? null : Library.GetClipByName(name);
	}

	// a name missing from the library plays a 1-frame loop, so nothing breaks
	tk2dSpriteAnimationClip clipNamed(string name) {
		return GetClipByName(name) ?? new tk2dSpriteAnimationClip(name, 1, 1, tk2dSpriteAnimationClip.WrapMode.Loop);
	}

	tk2dSpriteAnimationClip current() {
		return clip ?? clipNamed(defaultClipName);
	}

	// Play does not restart a clip that is already playing (as tk2d); the PlayFrom* calls do.
	public void Play() {
		Play(current());
	}

	public void Play(string name) {
		Play(clipNamed(name));
	}

	void Play(tk2dSpriteAnimationClip c) {
		if (playing && clip != null && clip.name == c.name) return;
		start(c, 0);
	}

	public void PlayFrom(string name, float clipStartTime) {
		tk2dSpriteAnimationClip c = clipNamed(name);
		start(c, clipStartTime * c.fps);
	}

	public void PlayFrom(float clipStartTime) {
		tk2dSpriteAnimationClip c = current();
		start(c, clipStartTime * c.fps);
	}

	public void PlayFromFrame(string name, int frame) {
		start(clipNamed(name), frame);
	}

	public void PlayFromFrame(int frame) {
		start(current(), frame);
	}

	void start(tk2dSpriteAnimationClip c, float frames) {
		clip = c;
		playing = true;
		generation++;
		time = Math.Min(frames, c.frameCount - 1);
		reached = (int)time - 1;
	}

	public void Stop() {
		playing = false;
	}

	public void StopAndResetFrame() {
		playing = false;
		time = 0;
		reached = -1;
	}

	public void Pause() {
		Paused = true;
	}

	public void Resume() {
		Paused = false;
	}

	public void SetFrame(int frame) {
		if (clip == null) clip = current();
		time = Math.Min(frame, clip.frameCount - 1);
		reached = (int)time;
	}

	void Update() {
		if (!playing || Paused) return;
		tk2dSpriteAnimationClip c = clip;
		int gen = generation, n = c.frameCount;
		bool once = c.wrapMode == tk2dSpriteAnimationClip.WrapMode.Once;
		time += Time.deltaTime * c.fps;
		int last = once ? Math.Min((int)time, n - 1) : (int)time;
		while (reached < last) {
			reached++;
			if (AnimationEventTriggered != null && Array.IndexOf(c.eventFrames, reached % n) >= 0) {
				AnimationEventTriggered(this, c, reached % n);
				if (gen != generation || !playing) return;
			}
		}
		if (once && time >= n) {
			time = n - 1;
			playing = false;
			if (AnimationCompleted != null) AnimationCompleted(this, c);
		} else if (!once && time >= n) {
			int w = (int)(time / n) * n;
			time -= w;
			reached -= w;
		}
	}
}
