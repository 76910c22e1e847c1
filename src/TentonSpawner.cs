/*
 * Spawns Tentons at a random x high in the arena on selected levels. The timer is built from a
 * chain of level rules where the last matching rule wins.
 */
using UnityEngine;

public class TentonSpawner : AbstractSpawner
{
    private Transform enemy;

    public TentonSpawner(Transform _enemy)
        : base(_enemy)
    {
        this.tag = EnemyStatic.TENTON;
    }

    public override void tick()
    {

        // Levels 25–29, 35–39, 59 and 88 allow one. Levels 55–57, even levels 90–100 (level 100
        // included) and every level above 100 allow two.
        if (
            Game.level >= 25 && Game.level < 30 
            ||
            Game.level >= 35 && Game.level < 40
            ||
            Game.level == 59
            ||
            Game.level == 88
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
            Game.level >= 55 && Game.level < 58
            ||
            (Game.level >= 90 && Game.level <= 100 && Game.level % 2 == 0) ||
            (Game.level > 100)
            )
        {
            // 2
            if (count() < 2)
            {
                base.tick();
            }
        }
        
    }

    public override void initTimer()
    {
        base.initTimer();
        // Each later if overwrites earlier ones. Level 25 gives 370, 35 gives 360 and 56 gives
        // 304. Random.Range with ints excludes the maximum, so the ranges are 75–99 and 150–199.
        timer = 60 - (Game.level) * 2 + 360;
        if (Game.level >= 35)
        {
            timer = 80 - Game.level * 2 + 350;
        }
        if (Game.level >= 55 && Game.level < 58)
        {
            timer = 60 - Game.level + 300;
        }
        if (Game.level == 59 || Game.level >= 90)
        {
            timer = Random.Range(75, 100);
        }
        if (Game.level == 88)
        {
            timer = Random.Range(150, 200);
        }

    }

    public override void place(Transform transform)
    {
        base.place(transform);

        transform.position = new Vector3(Random.Range(Game.left, Game.right), 3.04f, 0);
    }


}
