/*
 * Decides when and where Couatl enemies appear. tick picks a cap on live Couatls from Game.level
 * and calls base.tick only below it. initTimer replaces the base timer with a level-based value.
 * place drops each new Couatl at a random x high in the arena.
 */
using UnityEngine;

public class CouatlSpawner : AbstractSpawner
{
    private Transform enemy;

    public CouatlSpawner(Transform _enemy)
        : base(_enemy)
    {
        this.tag = EnemyStatic.COUATL;
    }

    /// <summary>
    /// The first matching band sets the cap. Levels 15–19, 22–25, 33–36 and 44–47 allow 1. Levels
    /// 26–29, 48–49, 61–69, 72–74 and multiples of 3 above 100 allow 2. Levels 90–99 allow 3 and
    /// 75–79 allow 4. Other levels, including 100, set timer to 1.
    /// </summary>
    public override void tick()
    {
        if (
            (Game.level >= 15 && Game.level < 20)
            ||
            (Game.level >= 22 && Game.level < 26)
            ||
            (Game.level >= 33 && Game.level < 37)
            ||
            (Game.level >= 44 && Game.level < 48)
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
            (Game.level >= 26 && Game.level < 30)
            ||
            (Game.level >= 48 && Game.level < 50)
            ||
            (Game.level >= 61 && Game.level < 70)
            ||
            (Game.level >= 72 && Game.level < 75)
            ||
            (Game.level > 100 && Game.level % 3 == 0))
        {
            // 2
            if (count() < 2)
            {
                base.tick();
            }
        }
        else
            if (Game.level >= 90 && Game.level < 100)
        {
            // 3
            if (count() < 3)
            {
                base.tick();
            }
        }
        else
                if (
                    Game.level >= 75 && Game.level < 80)
        {
            // 4
            if (count() < 4)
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

        // Outside the later branches this is 220 minus the level: level 15 gives 205, and 75 gives
        // 145.
        this.timer = 200 + (20 - Game.level);
        if (Game.level > 20 && Game.level < 50)
        {
            // Distance to the next multiple of ten plus 50: level 22 gives 30 - 22 + 50 = 58.
            this.timer = Mathf.CeilToInt(Game.level / 10f) * 10 - Game.level + 50;
        }
        if (Game.level > 100)
        {
            this.timer = 5;
        }
    }

    public override void place(Transform transform)
    {
        base.place(transform);

        transform.position = new Vector3(Random.Range(Game.left, Game.right), 3.0f, 0);
        CouatlBehaviour cb = transform.gameObject.GetComponent<CouatlBehaviour>();
        // From level 33 the behaviour gets lvl "2"; lower levels keep the component's own value.
        if (Game.level >= 33)
        {
            cb.lvl = "2";
        }

    }

}
