/*
 * Spawns Zombies near the ground at a random x on a handful of mid-game levels, capping how many
 * are alive.
 */
using UnityEngine;

public class ZombieSpawner : AbstractSpawner
{
    private Transform enemy;

    public ZombieSpawner(Transform _enemy)
        : base(_enemy)
    {
        this.tag = EnemyStatic.ZOMBIE;
    }

    public override void tick()
    {
        // Level 23 allows one. Levels 25–29 and 45–46 allow two, and 41–42 allow three. Other
        // levels set timer to 1.
        if (
            Game.level == 23
        )
        {
            // 1
            if (count() < 1)
            {
                base.tick();
            }
        }
        else
            if (
            Game.level >= 25 && Game.level < 30
            ||
            Game.level >= 45 && Game.level < 47
            )
        {
            // 2
            if (count() < 2)
            {
                base.tick();
            }
        }
        else
            if (
            Game.level >= 41 && Game.level < 43
            )
        {
            //3
            if (count() < 3)
            {
                base.tick();
            }
        }
        else
        {
            timer = 1;
        }
        
        
        
    }

    public override void initTimer()
    {
        base.initTimer();
        // 90 minus the level, so level 23 gives 67.
        this.timer = 30 - Game.level + 60;
    }

    public override void spawn()
    {
        base.spawn();
    }

    public override void place(Transform transform)
    {
        base.place(transform);
        // Both ends of the random x range are shifted 0.16 to the left.
        transform.position = new Vector3(Random.Range(Game.left - 0.16f, Game.right - 0.16f), -0.8f, 0);
    }


}
