// Stand-in for the LeanTween plug-in (with the game's LTDescr.setSprite): linear tweens over frames; see README.
using System;
using UnityEngine;

// The runner: one component per tween, on the tweened object; it removes itself when done.
public class LeanTween : MonoBehaviour {
	LTDescr d;

	public static LTDescr alpha(GameObject go, float to, float time) {
		return add(go, LTDescr.Kind.alpha, new Vector3(to, 0, 0), time);
	}

	public static LTDescr move(GameObject go, Vector3 to, float time) {
		return add(go, LTDescr.Kind.move, to, time);
	}

	public static LTDescr scale(GameObject go, Vector3 to, float time) {
		return add(go, LTDescr.Kind.scale, to, time);
	}

	static LTDescr add(GameObject go, LTDescr.Kind kind, Vector3 to, float time) {
		// Each tween lives as its own component on the tweened object, unlike LeanTween, which
		// drives all tweens from one shared manager object.
		LeanTween r = go.AddComponent<LeanTween>();
		r.d = new LTDescr { kind = kind, to = to, time = time };
		return r.d;
	}

	void Update() {
		if (d.delay > 0) {
			d.delay -= Time.deltaTime;
			if (d.delay > 0) return;
		}
		if (!d.started) {
			d.started = true;
			d.from = get();
		}
		d.passed += Time.deltaTime;
		float f = d.time > 0 ? Math.Min(d.passed / d.time, 1) : 1;
		set(d.from + (d.to - d.from) * f);
		if (f < 1) return;
		enabled = false;
		Destroy(this);
		if (d.onComplete != null) d.onComplete();
		if (d.onCompleteObject != null) d.onCompleteObject(d.onCompleteParam);
	}

	Vector3 get() {
		// Alpha reads and writes only the sprite given by setSprite, not the renderer's material
		// colour that LeanTween.alpha fades.
		if (d.kind == LTDescr.Kind.alpha) return new Vector3(d.sprite.color.a, 0, 0);
		return d.kind == LTDescr.Kind.move ? transform.position : transform.localScale;
	}

	void set(Vector3 v) {
		if (d.kind == LTDescr.Kind.alpha) {
			Color c = d.sprite.color;
			c.a = v.x;
			d.sprite.color = c;
		} else if (d.kind == LTDescr.Kind.move) transform.position = v;
		else transform.localScale = v;
	}
}

public class LTDescr {
	public enum Kind { alpha, move, scale }
	public Kind kind;
	public Vector3 from, to;
	public float time, delay, passed;
	public bool started;
	public tk2dSprite sprite;
	public Action onComplete;
	public Action<object> onCompleteObject;
	public object onCompleteParam;

	public LTDescr setDelay(float delay) {
		this.delay = delay;
		return this;
	}

	public LTDescr setOnComplete(Action onComplete) {
		this.onComplete = onComplete;
		return this;
	}

	public LTDescr setOnComplete(Action<object> onComplete) {
		onCompleteObject = onComplete;
		return this;
	}

	public LTDescr setOnCompleteParam(object param) {
		onCompleteParam = param;
		return this;
	}

	// the game's addition: alpha drives this sprite's color.a
	public LTDescr setSprite(tk2dSprite sprite) {
		this.sprite = sprite;
		return this;
	}
}
