// Stand-in for the iTween plug-in: move/scale tweens over frames, linear whatever the easetype; see README.
using System;
using System.Collections;
using UnityEngine;

// One component per tween, on the moved object; it removes itself when done.
public class iTween : MonoBehaviour {
	public enum EaseType { linear, easeInOutSine }

	string kind;
	Hashtable args;
	Vector3[] points; // made when the delay is over: the start, then the points to go through
	float delay, time, length, elapsed;

	public static Hashtable Hash(params object[] args) {
		Hashtable h = new Hashtable(StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	public static void MoveTo(GameObject target, Hashtable args) {
		launch(target, "MoveTo", args);
	}

	public static void MoveBy(GameObject target, Hashtable args) {
		launch(target, "MoveBy", args);
	}

	public static void MoveFrom(GameObject target, Hashtable args) {
		launch(target, "MoveFrom", args);
	}

	public static void ScaleFrom(GameObject target, Vector3 scale, float time) {
		launch(target, "ScaleFrom", Hash("scale", scale, "time", time));
	}

	static void launch(GameObject go, string kind, Hashtable args) {
		iTween t = go.AddComponent<iTween>();
		t.kind = kind;
		t.args = args;
		t.delay = t.num("delay", 0);
	}

	float num(string key, float dflt) {
		return args.Contains(key) ? Convert.ToSingle(args[key]) : dflt;
	}

	// x / y / z keys replace those parts of v
	Vector3 parts(Vector3 v) {
		return new Vector3(num("x", v.x), num("y", v.y), num("z", v.z));
	}

	void begin() {
		Vector3 p = transform.position;
		if (kind == "MoveTo") {
			if (args.Contains("path")) {
				// The path is followed in straight segments between its points, while iTween runs
				// a curve through them.
				Vector3[] path = (Vector3[])args["path"];
				points = new Vector3[path.Length + 1];
				points[0] = p;
				path.CopyTo(points, 1);
			} else {
				points = new Vector3[] { p, parts(args.Contains("position") ? (Vector3)args["position"] : p) };
			}
		} else if (kind == "MoveBy") {
			points = new Vector3[] { p, p + parts(Vector3.zero) };
		} else if (kind == "MoveFrom") {
			points = new Vector3[] { parts(p), p };
		} else {
			points = new Vector3[] { (Vector3)args["scale"], transform.localScale };
		}
		for (int i = 1; i < points.Length; i++) length += dist(points[i - 1], points[i]);
		time = args.Contains("speed") ? length / num("speed", 1) : num("time", 1);
		apply(0);
	}

	static float dist(Vector3 a, Vector3 b) {
		Vector3 d = b - a;
		return MathF.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
	}

	void apply(float f) {
		Vector3 v = points[points.Length - 1];
		float d = f * length;
		for (int i = 1; i < points.Length; i++) {
			float s = dist(points[i - 1], points[i]);
			if (d < s) {
				v = points[i - 1] + (points[i] - points[i - 1]) * (d / s);
				break;
			}
			d -= s;
		}
		if (kind == "ScaleFrom") transform.localScale = v;
		else transform.position = v;
	}

	void Update() {
		if (delay > 0) {
			delay -= Time.deltaTime;
			if (delay > 0) return;
		}
		if (points == null) begin();
		elapsed += Time.deltaTime;
		if (elapsed < time) {
			apply(elapsed / time);
			return;
		}
		apply(1);
		enabled = false;
		Destroy(this);
		if (args.Contains("oncomplete")) {
			GameObject target = args.Contains("oncompletetarget") ? (GameObject)args["oncompletetarget"] : gameObject;
			// The message goes out with no value: an oncompleteparams entry is never read here,
			// while iTween passes it to the method.
			target.SendMessage((string)args["oncomplete"]);
		}
	}
}
