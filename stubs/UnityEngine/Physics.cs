// Stand-in for the Unity 4 engine (UnityEngine): plain 2D overlap physics, no solver; see README.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class Collider : Component {
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}

	public class BoxCollider : Collider {
		public Vector3 center;
		public Vector3 size = new Vector3(1, 1, 1);

		public override Bounds bounds {
			get {
				Vector3 p = transform.position, s = transform.lossyScale;
				return new Bounds(new Vector3(p.x + center.x * s.x, p.y + center.y * s.y, p.z + center.z * s.z),
					new Vector3(size.x * Math.Abs(s.x), size.y * Math.Abs(s.y), size.z * Math.Abs(s.z)));
			}
		}
	}

	public class Collider2D : Behaviour {
		public bool isTrigger;

		internal bool live { get { return enabled && !destroyed && gameObject.inScene && gameObject.activeInHierarchy; } }

		// world box: center and half extents
		internal virtual void box(out float x, out float y, out float hx, out float hy) {
			Vector3 p = transform.position;
			x = p.x;
			y = p.y;
			hx = hy = 0;
		}

		protected void box(Vector2 center, float w, float h, out float x, out float y, out float hx, out float hy) {
			Vector3 p = transform.position, s = transform.lossyScale;
			x = p.x + center.x * s.x;
			y = p.y + center.y * s.y;
			hx = w * Math.Abs(s.x) / 2;
			hy = h * Math.Abs(s.y) / 2;
		}
	}

	public class BoxCollider2D : Collider2D {
		public Vector2 center;
		public Vector2 size = new Vector2(1, 1);

		internal override void box(out float x, out float y, out float hx, out float hy) {
			box(center, size.x, size.y, out x, out y, out hx, out hy);
		}
	}

	public class CircleCollider2D : Collider2D {
		public Vector2 center;
		public float radius = 0.5f;

		internal override void box(out float x, out float y, out float hx, out float hy) {
			box(center, radius * 2, radius * 2, out x, out y, out hx, out hy);
			// The circle is tested as the square around it, so boxes near its diagonal corners
			// count as touching, unlike Unity's round test.
			hx = hy = Math.Max(hx, hy);
		}
	}

	// Velocity and gravity integrated each frame when not kinematic; a force acts over Unity's 0.02 s physics step, mass 1.
	public class Rigidbody2D : Component {
		public bool isKinematic;
		public Vector2 velocity;
		public float angularVelocity;
		public float gravityScale = 1;

		public void AddForce(Vector2 f) {
			if (isKinematic) return;
			velocity = new Vector2(velocity.x + f.x * 0.02f, velocity.y + f.y * 0.02f);
		}

		public void AddForceAtPosition(Vector2 f, Vector2 position) {
			// The position is ignored, so no turn results, unlike Unity, which adds torque from
			// the offset to the centre of mass.
			AddForce(f);
		}

		public void AddTorque(float t) {
			if (!isKinematic) angularVelocity += t * 0.02f;
		}

		internal void integrate(float dt) {
			if (isKinematic) {
				velocity = new Vector2(0, 0);
				angularVelocity = 0;
				return;
			}
			velocity = new Vector2(velocity.x + Physics2D.gravity.x * gravityScale * dt, velocity.y + Physics2D.gravity.y * gravityScale * dt);
			Vector3 p = transform.position;
			transform.position = new Vector3(p.x + velocity.x * dt, p.y + velocity.y * dt, p.z);
			if (angularVelocity != 0) transform.Rotate(0, 0, angularVelocity * dt);
		}
	}

	public class Collision2D {
		public GameObject gameObject;
		public Collider2D collider;
	}

	public static class Physics2D {
		public static Vector2 gravity = new Vector2(0, -9.81f);
		internal static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

		static List<Collider2D> colliders() {
			List<Collider2D> r = new List<Collider2D>();
			foreach (GameObject g in Engine.objects)
				if (g.running && g.activeInHierarchy) foreach (Component c in g.comps) if (c is Collider2D && ((Collider2D)c).enabled) r.Add((Collider2D)c);
			return r;
		}

		static bool overlap(float[] a, float[] b) {
			return Math.Abs(a[0] - b[0]) <= a[2] + b[2] && Math.Abs(a[1] - b[1]) <= a[3] + b[3];
		}

		static float[] box(Collider2D c) {
			float[] b = new float[4];
			c.box(out b[0], out b[1], out b[2], out b[3]);
			return b;
		}

		// each frame: move the bodies, then trigger / collision messages to both objects of each overlapping pair
		internal static void step() {
			foreach (GameObject g in Engine.objects)
				if (g.running && g.activeInHierarchy) foreach (Component c in g.comps) if (c is Rigidbody2D) ((Rigidbody2D)c).integrate(Time.deltaTime);
			List<Collider2D> cs = colliders();
			List<float[]> boxes = cs.ConvertAll(box);
			HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
			for (int i = 0; i < cs.Count; i++)
				for (int j = i + 1; j < cs.Count; j++) {
					Collider2D a = cs[i], b = cs[j];
					if (a.gameObject == b.gameObject || !overlap(boxes[i], boxes[j]) || !a.live || !b.live) continue;
					if (a.id > b.id) {
						a = cs[j];
						b = cs[i];
					}
					bool was = touching.Contains((a, b));
					now.Add((a, b));
					if (a.isTrigger || b.isTrigger) {
						string m = was ? "OnTriggerStay2D" : "OnTriggerEnter2D";
						a.gameObject.send(m, b, true);
						b.gameObject.send(m, a, true);
					} else if (!was) {
						a.gameObject.send("OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject, collider = b }, true);
						b.gameObject.send("OnCollisionEnter2D", new Collision2D { gameObject = a.gameObject, collider = a }, true);
					}
				}
			foreach ((Collider2D a, Collider2D b) in touching)
				if (!now.Contains((a, b)) && (a.isTrigger || b.isTrigger) && a.live && b.live) {
					a.gameObject.send("OnTriggerExit2D", b, true);
					b.gameObject.send("OnTriggerExit2D", a, true);
				}
			touching = now;
		}

		public static Collider2D[] OverlapCircleAll(Vector2 point, float radius) {
			float[] circle = { point.x, point.y, radius, radius };
			// The query is a square of half side radius, not a round area as in Unity.
			return colliders().FindAll(c => overlap(circle, box(c))).ToArray();
		}
	}
}
