using UnityEngine;
using System.Collections.Generic;

public class SpriteUtil {
	private static List<tk2dUIItem> disabled = new List<tk2dUIItem>();

	// false: turn off every live button and remember it; true: turn the remembered ones back on
	public static void enableUI(bool enable) {
		if (enable) {
			foreach (tk2dUIItem item in disabled) {
				if (item) {
					item.enabled = true;
				}
			}
			disabled.Clear();
		} else {
			foreach (tk2dUIItem item in Object.FindObjectsOfType<tk2dUIItem>()) {
				if (item.enabled && item.gameObject.activeInHierarchy) {
					item.enabled = false;
					disabled.Add(item);
				}
			}
		}
	}
}
