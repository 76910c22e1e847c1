/*
 * Spawns a single Spikewall high on one edge, on scattered levels. A per-level timer is set in
 * initTimer.
 */
using UnityEngine;

public class SpikewallSpawner : AbstractSpawner
{
    private Transform enemy;

    public SpikewallSpawner(Transform _enemy)
        : base(_enemy)
    {
        this.tag = EnemyStatic.SPIKEWALL;
    }

    public override void tick()
    {
        // Only one at a time. Levels 90, 93, 96 and 99 qualify within the nineties, and multiples
        // of 4 above 100 also qualify. Other levels set timer to 1.
        if (
            Game.level == 12
            ||
            Game.level == 29
            ||
            Game.level == 35
            ||
            Game.level == 48
            ||
            Game.level >= 55 && Game.level < 57
            ||
            Game.level == 67
            ||
            Game.level == 79
            ||
            Game.level == 87
            ||
            Game.level >= 90 && Game.level < 100 && Game.level % 3 == 0 ||
            Game.level > 100 && Game.level % 4 == 0
            )
        {
            if (count() < 1)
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
        // Stepped by level: 400 below 20, 200 for 20–29, 240 for 30–39, 200 for 40–69, 300 for
        // 70–79, 275 for 80–89, 260 for 90–99 and 250 above 100. Level 100 matches no branch and
        // keeps the base value.
        if (Game.level < 20)
        {
            this.timer = 400;
        }
        else
            if (Game.level < 30)
        {
            this.timer = 200;
        }
        else
            if (Game.level < 40)
        {
            this.timer = 240;
        }
        else
            if (Game.level < 70)
        {
            this.timer = 200;
        }
        else
            if (Game.level < 80)
        {
            this.timer = 300;
        }
        else
            if (Game.level < 90)
        {
            this.timer = 275;
        }
        else
            if (Game.level < 100)
        {
            this.timer = 260;
        }
        else
            if (Game.level > 100)
        {
            this.timer = 250;
        }

    }

    /// <summary>
    /// The side comes from the pos argument, not the player: a positive pos gives the right edge,
    /// and zero or a negative pos gives the left. Scale is multiplied by dir, not -dir as in the
    /// other spawners.
    /// </summary>
    public override void place(Transform transform, float pos)
    {
        base.place(transform);

        int dir = pos > 0 ? 1 : -1;

        Vector3 s = transform.localScale;
        s.x *= dir;
        transform.localScale = s;

        transform.position = new Vector3(
            (Game.right - 0.16f) * dir,
            3.0f,
            0);
    }


}
