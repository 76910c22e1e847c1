/*
 * Spawns Pots at a random x high in the arena, with the allowed count rising in later level bands.
 */
using UnityEngine;

public class PotSpawner : AbstractSpawner
{
    private Transform enemy;

    public PotSpawner(Transform _enemy)
        : base(_enemy)
    {
        this.tag = EnemyStatic.POT;
    }

    public override void tick()
    {
        // Levels 31–34 and 38–39 allow 1, and 41–44 allow 2. Levels 51–54, 58–59 and 82–85 allow
        // 3. Levels 90–99 and multiples of 4 above 100 allow 4. There is no else branch.
        if (
            Game.level >= 31 && Game.level < 35
            ||
            Game.level >= 38 && Game.level < 40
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
            Game.level >= 41 && Game.level < 45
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
            Game.level >= 51 && Game.level < 55
            ||
            Game.level >= 58 && Game.level < 60
            ||
            Game.level >= 82 && Game.level < 86
            )
        {
            // 3
            if (count() < 3)
            {
                base.tick();
            }
        }
        else
            if (
            Game.level >= 90 && Game.level < 100 ||
            (Game.level > 100 && Game.level % 4 == 0)
            )
        {
            // 4
            if (count() < 4)
            {
                base.tick();
            }
        }
        
        
        
    }

    public override void initTimer()
    {
        base.initTimer();

        // Level 31 gives 109. Levels 51–80 use 120 minus the level, so 52 gives 68. Above 80 the
        // value is a flat 25.
        this.timer = 140 - Game.level;
        if (Game.level > 50 && Game.level <= 80)
        {
            this.timer = 60 - Game.level + 60;
        }
        else
            if (Game.level > 80)
        {
            this.timer = 25;
        }



    }

    public override void place(Transform transform)
    {
        base.place(transform);

        // x is drawn from the whole Game.left to Game.right span.
        transform.position = new Vector3(Random.Range(Game.left, Game.right), 3.04f, 0);
    }

}
