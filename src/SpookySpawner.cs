/*
 * Spawns Spooky enemies at a random x high in the arena, with one or two allowed depending on the
 * level. From level 31 they use the stronger behaviour level.
 */
using UnityEngine;

public class SpookySpawner : AbstractSpawner
{
    private Transform enemy;

    public SpookySpawner(Transform _enemy)
        : base(_enemy)
    {
        this.tag = EnemyStatic.SPOOKY;
    }

    public override void tick()
    {
        // Levels 3–6, 10–17 and 30–39 allow one. Levels 7–9, 18–29, 41–44, 61–69, 71–73 and
        // multiples of 5 above 100 allow two. Other levels set timer to 1.
        if (
            Game.level >= 3 && Game.level < 7
            ||
            Game.level >= 10 && Game.level < 18
            ||
            Game.level >= 30 && Game.level < 40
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
            Game.level >= 7 && Game.level < 10
            ||
            Game.level >= 18 && Game.level < 30
            ||
            Game.level >= 41 && Game.level < 45
            ||
            Game.level >= 61 && Game.level < 70
            ||
            Game.level >= 71 && Game.level < 74
            ||
            (Game.level > 100 && Game.level % 5 == 0)
            )
        {
            // 2
            if (count() < 2)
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

        // Below 10 the value is 275 - 5 × level, so level 3 gives 260. Level 12 gives 20 - 12 +
        // 100 = 108, and level 41 gives 50 - 41 + 60 = 69. Levels 80–100 keep the base value.
        if (Game.level < 10)
        {
            this.timer = 75 - Game.level * 5 + 200;
        }
        else
            if (Game.level < 40)
        {
            this.timer = Mathf.CeilToInt(Game.level / 10f) * 10 - Game.level + 100;
        }
        else
        if (Game.level < 80)
        {
            this.timer = Mathf.CeilToInt(Game.level / 10f) * 10 - Game.level + 60;
        }
        else
            if (Game.level > 100)
        {
            this.timer = 25;
        }
    }

    public override void place(Transform transform)
    {
        base.place(transform);

        transform.position = new Vector3(Random.Range(Game.left, Game.right),
            3.0f,
            0);

        SpookyBehaviour spooky = transform.gameObject.GetComponent<SpookyBehaviour>();
        // lvl "2" from level 31; earlier Spookies keep the component's value.
        if (Game.level >= 31)
        {
            spooky.lvl = "2";
        }

    }

}
