// tavern and graveyard.
using UnityEngine;

public static partial class Scenes {
	static void tavern() {
	}

	static void graveyard() {
	}
}
