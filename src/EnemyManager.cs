/*
 * Spawns and counts the regular enemies and schedules bosses, merchants and chests. Each update
 * ticks every spawner and places a new enemy while the counted total is under a level-based cap.
 * Kills feed a streak counter that drops a chest. LevelUp adds merchants and, on boss levels,
 * pauses regular spawning and brings the boss three seconds after a warning. Spawned objects are
 * parented under this object, so enemy death messages reach it and its remove broadcast reaches
 * them.
 */
using UnityEngine;
using System.Collections;

public class EnemyManager : AbstractBehavior
{

	public static EnemyManager Instance
	{
		get
		{
			if (instance == null){
				instance = FindObjectOfType<EnemyManager>();
			}

			return instance;
		}
	}
	

	public Transform e_slime1;
	public Transform e_spooky1;
	public Transform e_grave;
	public Transform e_couatl;
	public Transform e_nightmare;
	public Transform e_spikewall;
	public Transform e_tenton;
	public Transform e_zombie;
	public Transform e_ghost;
	public Transform e_pot;
	public Transform e_phantom;

	public Transform e_boss1;
	public Transform e_boss2;
	public Transform e_boss3;
	public Transform e_boss4;
	public Transform e_boss5;
	public Transform e_boss6;
	public Transform e_boss7;
	public Transform e_boss8;

	public Transform merchant;
	public Transform chest;
	

	/// <summary>
	/// Fixed slots; in boss rush they all stay null, and onUpdate and resetSpawn skip them.
	/// </summary>
	private ISpawner[] spawners = new ISpawner[12];
	
	private int totalEnemy;
	private int chestTimer = -1;
	
	private BossSpawner bossSpawner;
	private MerchantSpawner merchantSpawner;
	private ChestSpawner chestSpawner;

	public bool pauseSpawn;

	private int chestLevelDelta;
	private int chestLevel;
    private static EnemyManager instance;

	void Start()
	{
		tk2dBaseSprite.enableColliderOnCreate = false;

		// merchant
		merchantSpawner = new MerchantSpawner(merchant);

		chestSpawner = new ChestSpawner(chest);

		// boss
		bossSpawner = new BossSpawner(e_boss1);
		
		// Index n holds the boss for level (n+1)*10, so level 30 uses index 2.
		bossSpawner.bosses = new Transform[8];
		bossSpawner.bosses[0] = e_boss1;
		bossSpawner.bosses[1] = e_boss2;
		bossSpawner.bosses[2] = e_boss3;
		bossSpawner.bosses[3] = e_boss4;
		bossSpawner.bosses[4] = e_boss5;
		bossSpawner.bosses[5] = e_boss6;
		bossSpawner.bosses[6] = e_boss7;
		bossSpawner.bosses[7] = e_boss8;

        if (!Game.isBossRush)
        {
			spawners[0] = new SlimeSpawner(e_slime1);
			spawners[1] = new SpookySpawner(e_spooky1);
			spawners[2] = new GraveSpawner(e_grave);
			spawners[3] = new CouatlSpawner(e_couatl);
			spawners[4] = new NightmareSpawner(e_nightmare);
			spawners[5] = new SpikewallSpawner(e_spikewall);
			spawners[6] = new TentonSpawner(e_tenton);
			spawners[7] = new ZombieSpawner(e_zombie);
			spawners[8] = new GhostSpawner(e_ghost);
			spawners[9] = new PotSpawner(e_pot);
			spawners[10] = new PhantomSpawner(e_phantom);
			spawners[11] = new Slime4Spawner(e_slime1);
		

			if (!Game.isAdvanced)
			{
				for (int i = 0; i < 6; i++)
				{
					Transform enemy = spawnEnemy(e_slime1);
					// Three slimes from the left edge and three from left+5.68, each 1.6 apart:
					// offsets 0, 1.6, 3.2, 5.68, 7.28 and 8.88.
					float x = i < 3 ? Game.left + i * 1.6f : Game.left + 6 - 0.32f + (i - 3) * 1.6f;
					enemy.position = new Vector3(x, -0.5f, 0);
				}
			}
		}
	}

	private Transform spawnEnemy(Transform prefab)
	{
		return spawnEnemy(prefab, true);
	}

	/// <summary>
	/// When count is false the object does not use up getMaxEnemy's cap; spikewall pairs and some
	/// merchant and chest placements use this.
	/// </summary>
	private Transform spawnEnemy(Transform prefab, bool count)
	{
		Transform enemy = Instantiate(prefab) as Transform;
		enemy.parent = gameObject.transform;
		if (count)
		{
			totalEnemy += 1;
		}
		return enemy;
	}

	public override void onUpdate()
	{
		base.onUpdate();

		if (!pauseSpawn)
		{
            foreach (ISpawner spawner in spawners)
            {
                if (spawner != null)
                {
			        spawner.tick();
			        // spawned() is tested as a Transform, so it passes only when not null; the cap
			        // is checked again for each spawner, after earlier spawners in the same update
			        // have added enemies.
			        if (totalEnemy < getMaxEnemy() && spawner.spawned())
			        {
				        if (spawner.getTag() == EnemyStatic.SPIKEWALL)
				        {
					        // Spikewalls come in pairs, one at each edge, and are not counted.
					        spawner.place(spawnEnemy(spawner.spawned(), false), Game.left);
					        spawner.place(spawnEnemy(spawner.spawned(), false), Game.right);
				        }
				        else
				        {
					        spawner.place(spawnEnemy(spawner.spawned()));
				        }
				        spawner.initTimer();
			        }
                }
            }
        }

		// chest
		if (chestTimer > 0)
		{
            
			// Each kill resets chestTimer to 15, so chestLevelDelta keeps growing only while kills
			// come less than 15 updates apart, and it drops to 0 after a longer gap. chestLevel
			// gains 1 on each update once a streak is 20 updates long, and it carries over between
			// streaks.
			chestTimer--;
			chestLevelDelta++;
            
			if (chestTimer == 0)
				chestLevelDelta = 0;
            
            if (chestLevelDelta >= 20) {
                chestLevel++;
            }
            
			// With steady kills, chestLevel reaches 150 on update 169 of a single streak; the
			// "knave" player needs 300.
			if ((chestLevel >= 150 && Game.player != "knave") || (chestLevel >= 300 && Game.player == "knave"))
			{

				chestLevel = 0;
				chestLevelDelta = 0;
				
				    chestTimer = -1;
				    chestSpawner.spawn();
				    chestSpawner.placeRandom(spawnEnemy(chestSpawner.spawned(), false));
			}
		}
	}

	private int getMaxEnemy()
	{
		// Integer division: level 1 gives 10/15 = 0, so 10 enemies; level 21 gives 30/15 = 2, so
		// 12; from level 81 the clamp holds it at 16.
		return 10 + Mathf.Clamp(Mathf.FloorToInt(Game.level + 9)/15, 0, 6);
	}

	private int enemyCount(string _tag)
	{
		return GameObject.FindGameObjectsWithTag(_tag).Length;
	}
	
	public void EnemyDie()
	{
		totalEnemy -= 1;

		chestTimer = 15;

		SoundManager.PlaySound(SoundManager.GameAudio.enemyHurt);
	}

    /// <summary>
    /// For enemies that leave without being killed, so it neither touches the chest streak nor
    /// plays a sound.
    /// </summary>
    public void decreaseEnemy()
    {
        totalEnemy -= 1;
    }

    public void resetSpawn()
    {
        foreach (ISpawner spawner in spawners)
        {
            if (spawner != null)
            {
                spawner.reset();
            }
        }
    }
	
	public void spawnMerchantAndChest()
	{
		merchantSpawner.spawn();
		merchantSpawner.place(spawnEnemy(merchantSpawner.spawned(), false));

		// At level 80 in advanced mode only the merchant appears and spawning stays paused;
		// otherwise a chest follows, and regular spawning resumes unless the level is 80.
		if (!Game.isAdvanced || Game.level != 80)
		{
			chestSpawner.spawn();
			chestSpawner.place(spawnEnemy(chestSpawner.spawned(), false));
		
			if (Game.level != 80)
			{
				resetSpawn();
				pauseSpawn = false;
			}
		}
	}

	private void LevelUp() {

		// Merchants arrive on levels 6, 16, 26 and so on.
		if ((Game.level + 4) % 10 == 0)
		{
			merchantSpawner.spawn();
			merchantSpawner.place(spawnEnemy(merchantSpawner.spawned()));
		}

        if (Game.isBossRush && Game.level > 10 && Game.level % 10 == 0)
        {
            chestSpawner.spawn();
            chestSpawner.place(spawnEnemy(chestSpawner.spawned()));
            if (Game.level > 80) {
                return;
            }
        }

        if (Game.level % 10 == 0 && Game.level < 81)
        {
            // Level 10 gives index 0 and level 80 gives index 7.
            bossSpawner.spawnBoss(Mathf.FloorToInt(Game.level / 10) - 1);

			if (bossSpawner.spawned())
			{
				pauseSpawn = true;

                if (!Game.isBossRush)
                {
				    // Removed enemies are not counted down one by one, which is why totalEnemy is
				    // set to 0 right after.
				    gameObject.BroadcastMessage("remove");
                }
				totalEnemy = 0;
				
				GameObject warning = EffectsContainer.Instance.bossWarning.gameObject;
				warning.SetActive(true);
				tk2dUIAudioManager.Instance.AudioSrc.time = 0;
				
				StartCoroutine(spawnBoss());
				
                if (!Game.isBossRush)
                {
				    if (Game.level == 80)
				    {
					    SoundManager.PlayLoopSound(SoundManager.GameAudio.finalBossTheme);
					    SoundManager.PlaySound(SoundManager.GameAudio.bossAppear);
				    }
				    else
				    {
					    SoundManager.PlayLoopSound(SoundManager.GameAudio.bossTheme);
				    }
                }
			}
		}
	}

	private IEnumerator spawnBoss()
	{
		yield return new WaitForSeconds(3);
		bossSpawner.place(spawnEnemy(bossSpawner.spawned()));
		EffectsContainer.Instance.bossWarning.gameObject.SetActive(false);
	}
} // EnemyManager
