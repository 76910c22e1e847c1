/*
 * Spawns at most one Grave at a time, at ground height on the edge opposite the player, on a fixed
 * set of levels.
 */
using UnityEngine;

public class GraveSpawner : AbstractSpawner
{
    private Transform enemy;

    public GraveSpawner(Transform _enemy)
        : base(_enemy)
    {
        this.tag = EnemyStatic.GRAVE;		
    }

    public override void tick()
    {
        // Levels 7–9, 13–14, 24, 32, 37, 53, 57 and every level above 100 qualify. Elsewhere timer
        // is set to 1 and base.tick is skipped.
        if (Game.level >= 7 && Game.level < 10
            ||
            Game.level >= 13 && Game.level < 15
            ||
            Game.level == 24
            ||
            Game.level == 32
            ||
            Game.level == 37
            ||
            Game.level == 53
            ||
            Game.level == 57
            ||
            Game.level > 100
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

		// This overrides the base value: 250 by default, 300 on level 32 and 600 above 100.
		this.timer = 250;
		if(Game.level == 32) {
			this.timer = 300;
		}
		if(Game.level>100) {
			this.timer = 600;
		}
    }

    public override void place(Transform transform)
    {
        base.place(transform);

        float playerX = Game.getPlayerPos().x;
        // Unlike the Ghost rule, a player at exactly x = 0 sends the Grave to the left edge.
        int dir = playerX < 0 ? 1 : -1;

        Vector3 s = transform.localScale;
        s.x *= -dir;
        transform.localScale = s;

        // Requires an active object named Background-grass; the Grave sits 0.1 beyond it on z.
        float grassZ = GameObject.Find("Background-grass").transform.position.z;
        transform.position = new Vector3(
            (Game.right - 0.16f) * dir,
            -.16f,
            grassZ + 0.1f);

    }

}
