/*
 * Declares what a spawner offers: timing, spawning and placing a Transform, and a tag.
 */
using UnityEngine;

public interface ISpawner {
	void reset();
	void tick();
	void spawn();
	Transform spawned();
	void initTimer();
	void place(Transform transform);
	void place(Transform transform, float pos);
	string getTag();
}
