/*
 * Spawns Phantoms high on the edge opposite the player, only on late levels.
 */
using UnityEngine;

public class PhantomSpawner : AbstractSpawner
{
    private Transform enemy;

    public PhantomSpawner(Transform _enemy)
        : base(_enemy)
    {
        this.tag = EnemyStatic.PHANTOM;
    }

    public override void tick()
    {
        // Levels 81, 84 and 87 allow one, level 95 allows three, and even levels above 100 allow
        // four. There is no fallback branch, so timer is left alone on other levels.
        if (
            Game.level >= 81 && Game.level < 90 && Game.level % 3 == 0)
        {
            // 1
            if (count() < 1)
            {
                base.tick();
            }
        }
        else
            if (
			Game.level == 95)
        {
            // 2
            if (count() < 3)
            {
                base.tick();
            }
        }
		else 
			if(
				Game.level > 100 && Game.level % 2==0) 
		{
			if(count()<4) {
				base.tick();
				}
		}

        
        
    }

    public override void initTimer()
    {
        base.initTimer();
		
		// 50, or 60 from level 90 on.
		this.timer=50;
		if(Game.level>=90) {
			this.timer=60;
		}	

    }

    public override void place(Transform transform)
    {
        base.place(transform);

        Vector3 playerPos = Game.getPlayerPos();
        // Uses the same opposite-edge rule as the Ghost, but the scale is not flipped.
        int dir = playerPos.x > 0 ? -1 : 1;

        transform.position = new Vector3(
            (Game.right - 0.16f) * dir,
            3.04f,
            0);
	}


}
