// Stand-in for the Unity 4 engine (UnityEngine): plain, no rendering; see README.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	// Position and scale through the parent chain (world = parent world + parent scale * local); rotation is kept, not applied.
	public class Transform : Component, IEnumerable {
		internal Transform parentT;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Quaternion localRotation = Quaternion.identity;

		public Transform parent {
			get { return parentT; }
			set {
				if ((object)value == parentT) return;
				Vector3 p = position, s = lossyScale;
				bool was = gameObject.activeInHierarchy;
				if (parentT != null) parentT.children.Remove(this);
				parentT = value;
				if (value != null) value.children.Add(this);
				position = p;
				localScale = value == null ? s : div(s, value.lossyScale);
				if (value != null && value.gameObject.asset && !gameObject.asset) Engine.prefab(gameObject);
				else if (was != gameObject.activeInHierarchy) gameObject.activated(!was);
			}
		}

		public Transform root { get { return parentT == null ? this : parentT.root; } }
		public int childCount { get { return children.Count; } }

		public Transform GetChild(int i) {
			return children[i];
		}

		public IEnumerator GetEnumerator() {
			return children.ToArray().GetEnumerator();
		}

		public Vector3 lossyScale {
			get {
				if (parentT == null) return localScale;
				Vector3 p = parentT.lossyScale;
				return new Vector3(p.x * localScale.x, p.y * localScale.y, p.z * localScale.z);
			}
		}

		public Vector3 position {
			get { return parentT == null ? localPosition : parentT.TransformPoint(localPosition); }
			set { localPosition = parentT == null ? value : parentT.InverseTransformPoint(value); }
		}

		public Vector3 TransformPoint(Vector3 v) {
			Vector3 o = position, s = lossyScale;
			return new Vector3(o.x + s.x * v.x, o.y + s.y * v.y, o.z + s.z * v.z);
		}

		public Vector3 InverseTransformPoint(Vector3 v) {
			Vector3 o = position;
			return div(new Vector3(v.x - o.x, v.y - o.y, v.z - o.z), lossyScale);
		}

		static Vector3 div(Vector3 a, Vector3 b) {
			return new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);
		}

		public Quaternion rotation {
			// The world rotation is just the local one here; Unity combines it with every parent's
			// rotation.
			get { return localRotation; }
			set { localRotation = value; }
		}

		public Vector3 eulerAngles {
			get { return localRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler(value); }
		}

		public void Rotate(float x, float y, float z) {
			// Angles add up without wrapping, so a z of 0 rotated by -90 reads back -90, where
			// Unity reports 270.
			eulerAngles = eulerAngles + new Vector3(x, y, z);
		}

		// a child by name, or by path "a/b"; inactive ones too
		public Transform Find(string path) {
			Transform t = this;
			foreach (string n in path.Split('/')) {
				Transform next = null;
				foreach (Transform c in t.children) if (c.name == n) { next = c; break; }
				if ((t = next) == null) return null;
			}
			return t;
		}

		public Transform FindChild(string path) {
			return Find(path);
		}
	}
}
