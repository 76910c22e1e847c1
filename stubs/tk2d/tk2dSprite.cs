// Stand-in for 2D Toolkit (tk2d) sprites, text meshes and camera: plain, no drawing; see README.
using System;
using UnityEngine;

public class tk2dBaseSprite : MonoBehaviour {
	public static bool enableColliderOnCreate = true;
	public string CurrentSprite;
	public Color color = new Color(1, 1, 1, 1);
	public Vector3 scale = new Vector3(1, 1, 1);
	// placeholder size of the art at scale 1
	public Vector2 boundsSize = new Vector2(1, 1);

	public bool SetSprite(string name) {
		CurrentSprite = name;
		return true;
	}

	public Bounds GetBounds() {
		return new Bounds(Vector3.zero, new Vector3(boundsSize.x * Math.Abs(scale.x), boundsSize.y * Math.Abs(scale.y), 0));
	}
}

public class tk2dSprite : tk2dBaseSprite {
}

public class tk2dSlicedSprite : tk2dBaseSprite {
}

public class tk2dTextMesh : MonoBehaviour {
	public string text = "";
	public Vector3 scale = new Vector3(1, 1, 1);
	public Color color = new Color(1, 1, 1, 1);
}

public class tk2dCamera : MonoBehaviour {
	public int nativeResolutionWidth = 960;
}
