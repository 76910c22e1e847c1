/*
 * Spawns ordinary slimes on the ground line, overriding reset as well. The cap on live slimes
 * depends on the level band, and outside every band the spawner is uncapped. place upgrades the
 * slime level as the game progresses.
 */
using UnityEngine;

public class SlimeSpawner : AbstractSpawner
{
    private Transform enemy;

    public SlimeSpawner(Transform _enemy)
        : base(_enemy)
    {
        this.tag = EnemyStatic.SLIME;
    }

    /// <summary>
    /// Sets timer to 250 and drops spawnedEnemy without calling base.reset.
    /// </summary>
    public override void reset()
    {
        timer = 250;
        spawnedEnemy = null;
    }

    public override void tick()
    {
        int lvl = Game.level;

        // Levels 40–42 neither spawn nor touch the timer.
        if (lvl >= 40 && lvl < 43)
        {
            // none

        }
        else
            if (lvl >= 43 && lvl < 46)
        {
            if (count() < 2)
            {
                base.tick();
            }
        }
        else
            if (
            lvl >= 51 && lvl < 57
            ||
            lvl > 100
        )
        {
            if (count() < 4)
            {
                base.tick();
            }
        }
        else
            if (
            (lvl >= 57 && lvl < 60)
            ||
            (lvl >= 61 && lvl < 70)
            ||
            (lvl >= 73 && lvl < 79)
            ||
            (lvl >= 81 && lvl < 90)
        )
        {
            if (count() < 3)
            {
                base.tick();
            }
        }
        else
            if (lvl >= 71 && lvl < 73)
        {
            if (count() < 5)
            {
                base.tick();
            }
        }
        else
        {
            // Levels outside every band, such as 1–39, 46–50, 60, 70, 79–80 and 90–100, reach
            // base.tick with no cap on live slimes.
            base.tick();
        }
    }

    public override void initTimer()
    {
        base.initTimer();
        // Level 1 gives 10 - 1 + 30 = 39, level 10 gives 30, and level 43 gives 37.
        this.timer = Mathf.CeilToInt(Game.level / 10f) * 10 - Game.level + 30;
		if(Game.level>100) {
			this.timer = 10;
		}
    }

    public override void spawn()
    {
        base.spawn();

    }

    public override void place(Transform transform)
    {
        base.place(transform);
        transform.position = new Vector3(Random.Range(Game.left, Game.right), -1.0f, 0);
        SlimeBehaviour sb = transform.gameObject.GetComponent<SlimeBehaviour>();
        // lvl becomes "2" for levels 21–56 and "3" from 57. Below 21 the component's own value
        // stays.
        if (Game.level >= 21 && Game.level < 57)
        {
            sb.lvl = "2";
        }
        else
            if (Game.level >= 57)
        {
            sb.lvl = "3";
        }
    }


}
