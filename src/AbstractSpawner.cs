/*
 * Base spawner whose tick counts its timer down and, once it reaches zero with nothing spawned,
 * hands out the Transform given to the constructor; subclasses override these hooks. spawned()
 * reports the current enemy, and reset or initTimer clear it so another can appear.
 */
using UnityEngine;

public class AbstractSpawner : ISpawner {
	private Transform enemy;
	
	protected Transform spawnedEnemy;
	/// <summary>
	/// Starts at 1, so the first tick can spawn; reset raises it to 300 frames.
	/// </summary>
	protected int timer = 1;
	protected string tag = "Need chage in childs";

	public AbstractSpawner()
	{

	}
	
	public AbstractSpawner (Transform _enemy)
	{
		enemy = _enemy;
	}

	public virtual void reset()
	{
		timer = 300;
		spawnedEnemy = null;
	}
	public virtual void tick()
	{
		timer--;
		if(timer <= 0 && spawnedEnemy == null)
		{
			spawn();
		}
	}
	public virtual void spawn()
	{
		spawnedEnemy = enemy;
	}
	
	public virtual Transform spawned()
	{
		return spawnedEnemy;
	}
	public virtual void initTimer()
	{
		spawnedEnemy = null;
	}

	public virtual void place(Transform transform)
	{

	}

	public virtual void place(Transform transform, float pos)
	{
		
	}

	/// <summary>
	/// Counts scene objects carrying the subclass's tag.
	/// </summary>
	protected virtual int count()
	{
		return GameObject.FindGameObjectsWithTag(tag).Length;
	}
	
	public string getTag()
	{
		return tag;
	}
}
