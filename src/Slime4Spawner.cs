/*
 * Spawns level-4 slimes on the ground line in the 71–99 level range, using the same SlimeBehaviour
 * component as SlimeSpawner.
 */
using UnityEngine;

public class Slime4Spawner : AbstractSpawner
{
    private Transform enemy;

    public Slime4Spawner(Transform _enemy)
        : base(_enemy)
    {
        this.tag = EnemyStatic.SLIME4;
    }

    public override void tick()
    {
        // Levels 71–72 and 81–89 allow two, and 73–79 and 90–99 allow three. No other level
        // reaches base.tick.
        if (
            Game.level >= 71 && Game.level < 73
            ||
            Game.level >= 81 && Game.level < 90
        )
        {
            // 1
            if (count() < 2)
            {
                base.tick();
            }
        }
        else
            if (
            Game.level >= 73 && Game.level <= 79
            ||
            Game.level >= 90 && Game.level < 100
        )
        {
            // 2
            if (count() < 3)
            {
                base.tick();
            }
        }


    }

    public override void initTimer()
    {
        base.initTimer();

        // Level 71 gives 80 - 71 + 20 = 29, and level 80 gives 20. Above 90 the value is 95 minus
        // the level, so 92 gives 3.
        this.timer = Mathf.CeilToInt(Game.level / 10f) * 10 - Game.level + 20;
		if(Game.level>90) {
			this.timer=75-Game.level+20;
		}
    }

    public override void spawn()
    {
        base.spawn();
    }

    public override void place(Transform transform)
    {
        base.place(transform);
        // The tag is set on the transform directly, and lvl "4" tells the shared slime behaviour
        // which variant this is.
        transform.tag = EnemyStatic.SLIME4;
        transform.position = new Vector3(Random.Range(Game.left, Game.right), -1.0f, 0);
        SlimeBehaviour sb = transform.gameObject.GetComponent<SlimeBehaviour>();
        sb.lvl = "4";
    }

}
