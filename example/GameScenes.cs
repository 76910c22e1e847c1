// characterSelect and gamescene.
using UnityEngine;

public static partial class Scenes {
	static void characterSelect() {
	}

	static void gamescene() {
	}
}
