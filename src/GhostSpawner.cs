/*
 * Spawns Ghosts at the arena edge opposite the player, with up to ten alive at once on a fixed set
 * of levels.
 */
using UnityEngine;

public class GhostSpawner : AbstractSpawner
{
    private Transform enemy;

    public GhostSpawner(Transform _enemy)
        : base(_enemy)
    {
        this.tag = EnemyStatic.GHOST;
    }

    public override void tick()
    {
        // Levels 21–22, 28, 36–37, 42–44, 54–57, 83, 85–89 and multiples of 5 above 100 qualify.
        // There is no else branch, so other levels leave timer untouched.
        if (Game.level >= 21 && Game.level < 23
            ||
            Game.level == 28
            ||
            Game.level >= 36 && Game.level < 38
            ||
            Game.level >= 42 && Game.level < 45
            ||
            Game.level >= 54 && Game.level < 58
            ||
            Game.level == 83
            ||
            Game.level >= 85 && Game.level < 90
            ||
            (Game.level > 100 && Game.level % 5 == 0)
            )
        {
            if (count() < 10)
            {
                base.tick();
            }
        }
    }

    public override void initTimer()
    {
        base.initTimer();
        this.timer = 50;
        if (Game.level >= 36 && Game.level < 40)
        {
            this.timer = 40 - Game.level + 50;
        }
        else
            if (Game.level >= 80)
        {
            this.timer = 30;
        }

        // The final 50 is added in every case: the default is 100, level 36 gives 40 - 36 + 50 +
        // 50 = 104, and level 80 and up gives 80.
        this.timer += 50;
    }

    public override void place(Transform transform)
    {

        base.place(transform);
        Vector3 playerPos = Game.getPlayerPos();
        // dir points away from the player. A player right of 0 puts the Ghost on the left edge,
        // and one at exactly 0 puts it on the right. The x scale is multiplied by -dir to match
        // the side.
        int dir = playerPos.x > 0 ? -1 : 1;

        Vector3 s = transform.localScale;
        s.x *= -dir;
        transform.localScale = s;

        transform.position = new Vector3((Game.right - 0.16f) * dir, 1.08f, 0);
    }

}
