/*
 * Shuffles a list in place by Fisher–Yates, drawing each swap index from Unity's Random.
 */
using UnityEngine;
using System.Collections.Generic;

public class ArrayUtil {
	public static void shuffleList<T>(List<T> list) {
		for (int i = list.Count - 1; i > 0; i--) {
			int j = Random.Range(0, i + 1);
			T t = list[i];
			list[i] = list[j];
			list[j] = t;
		}
	}
}
