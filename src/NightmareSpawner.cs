/*
 * Spawns Nightmares high on the edge opposite the player on a few levels, capping how many are
 * alive.
 */
using UnityEngine;

public class NightmareSpawner : AbstractSpawner
{
    private Transform enemy;

    public NightmareSpawner(Transform _enemy)
        : base(_enemy)
    {
        this.tag = EnemyStatic.NIGHTMARE;
    }

    public override void tick()
    {
        // Levels 16, 46 and 63 allow one. Level 52, levels 90–99 and multiples of 6 above 100
        // allow two. Other levels set timer to 1.
        if (
            Game.level == 16 || 
            Game.level == 46 ||
            Game.level == 63)
        {
            // 1
            if (count() < 1)
            {
                base.tick();
            }
        }
        else
            if (
            Game.level == 52
            ||
            Game.level >= 90 && Game.level < 100
            ||
            Game.level > 100 && Game.level % 6 == 0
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
		
		// 300 by default, 250 on level 52, and 200 from level 90, including level 100 and beyond.
		this.timer = 300;
		if(Game.level == 52 ) {
			this.timer = 250;
		}
		if(Game.level >= 90 ) {
			this.timer = 200;
		}
    }

    public override void place(Transform transform)
    {

        base.place(transform);
        Vector3 playerPos = Game.getPlayerPos();
        // dir points away from the player, with x = 0 counting as left. The scale flip mirrors the
        // sprite to the chosen side.
        int dir = playerPos.x > 0 ? -1 : 1;

        Vector3 s = transform.localScale;
        s.x *= -dir;
        transform.localScale = s;

        transform.position = new Vector3(
            (Game.right - 0.16f) * dir,
            3.04f,
            0);
    }


}
