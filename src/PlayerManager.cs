/*
 * Runs a level for the player: picks the active character, keeps the kill-combo ("slayin") counter
 * and its draining timer, counts kills toward the next level, and shows gold, orbs, score and
 * times. Start wires the player model's gold, orb and score bindings to text fields, and OnDestroy
 * removes them. Enemies, coins and the level-up effect call in through EnemyDie, collectCoin and
 * playerLevelUpFinish. In boss rush the score holds elapsed frames, shown as a clock and kept as a
 * best time by stopTimer.
 */
using System;
using UnityEngine;

public class PlayerManager : MonoBehaviour {
	public GameObject player;

    private GameObject knight;
	private GameObject knave;
	private GameObject archer;
	private GameObject wizard;
    private GameObject tamer;
    private GameObject ninja;

	private GUIManager gui;
	public int slayin = 0;
	private float slainTimer = 0;
	private int levelUpRequirement;
	private static PlayerManager instance;
	private bool rushTimerEnabled = true;
	private PlayerModel model;

    protected QuestManager questManager;
    private StarManager starManager;

    /// <summary>
    /// The instance is looked up in the scene the first time it is asked for and then cached.
    /// </summary>
    public static PlayerManager Instance {
        get {
            if (instance == null) {
                instance = FindObjectOfType<PlayerManager>();
            }
            return instance;
        }
    }

	// Use this for initialization
	void Start () {
		Game.pause = false;
		gui = FindObjectOfType<GUIManager>();
        starManager = StarManager.Instance;
		
		player = GameObject.Find("player");
		knight = player.transform.Find("knight").gameObject;
		knave = player.transform.Find("knave").gameObject;
		wizard = player.transform.Find("wizard").gameObject;
		archer = player.transform.Find("archer").gameObject;
        tamer = player.transform.Find("tamer").gameObject;
        ninja = player.transform.Find("ninja").gameObject;
		
		// Exactly one character child is active, the one whose name matches Game.player.
		knight.SetActive(Game.player == "knight");
		knave.SetActive(Game.player == "knave");
		archer.SetActive(Game.player == "archer");
		wizard.SetActive(Game.player == "wizard");
        ninja.SetActive(Game.player == "ninja");
        tamer.SetActive(Game.player == "tamer");

        (player.GetComponent(Game.script()) as PlayerControl).enabled = true;

        setLevelUpRequirement();

	    model = GameModel.GetInstance().player;
	    // The handlers are attached before setDefaultValueForBinding and init, so values those
	    // calls push reach the text fields.
	    model.GoldBinding += onChangeGold;
        model.OrbBinding += onChangeOrb;
        model.ScoreBinding += onChangeScore;
		
		model.setDefaultValueForBinding();

		model.init();
		
		// Levels other than 1 start with a level-up, which also makes the player briefly
		// invincible.
		if(Game.level != 1)
		{
			playerLevelUp();
		}
		
		questManager = GameModel.GetInstance().questManager;
		
		questManager.runTimerQuests(gameObject);
		updateText("player_record_time", string.Empty);
		if (!Game.isBossRush) {
			updateText("player_time", string.Empty);
		}
		else {
			if (PrefsManager.getTime() > 0) {
				updateText("player_record_time", formatTime(PrefsManager.getTime()));
			}
			updateText("player_score", string.Empty);
		}
		
		GameModel.GetInstance().quest.resetQuests();
		questManager.handleGameskinQuest();
	}
	
	void OnDestroy () {	// unbind
		model.GoldBinding -= onChangeGold;
		model.OrbBinding -= onChangeOrb;
		model.ScoreBinding -= onChangeScore;
	}

    void onChangeGold(int gold) {
        updateText("player_gold", gold.ToString());
    }

    string formatTime(int frames) {
        // frames are at 60 per second: 3750 frames is 62500 ms, shown as "01:02:50" (minutes,
        // seconds, hundredths).
        TimeSpan interval = TimeSpan.FromMilliseconds(frames*1000/60);
        return string.Format("{0:00}:{1:00}:{2:00}",
            interval.Minutes,
            interval.Seconds,
            interval.Milliseconds/10);
    }

    void onChangeScore(int score) {
        if (Game.isBossRush) {
            updateText("player_time", formatTime(score));
        }
        else {
            updateText("player_score", score.ToString());
        }
    }

	void onChangeOrb(int orbs) {
        updateText("player_orb", orbs.ToString());
	}
	
	void Update() {
		if (!Game.pause) {
			if (slainTimer > 0) {
				// Below 30 the timer drains slowly: 0.5 per frame, or for the tamer 0.4 when
				// mounted and 0.1 when not. Above 30 it drains 1 per frame, less the armor
				// modifier.
				if (slainTimer < 30) {
					if (Game.player == "tamer") {
					    if ((Game.playerControl() as TamerControl).mounted) {
					        slainTimer -= .4f;
					    }
					    else {
					        slainTimer -= .1f;
					    }
					}
					else {
						slainTimer -= .5f;
					}
				}
				else {
					slainTimer -= (1 - Game.playerControl().getSlayinModifier());
				}
				slainTimer = Mathf.Clamp(slainTimer, 0, 999999);
			}
			gui.updateSlainBar(slainTimer);
			// When the timer runs out the combo resets to 0, the tail effect stops and the rank is
			// updated with the reset count.
			if (slainTimer == 0 && slayin > 0) {
				slayin = 0;
                starManager.stopSlainTail();
				gui.showSlain(slayin);
				model.updateRank(slayin);
			}
			if (Game.isBossRush && rushTimerEnabled) {
				// In boss rush each unpaused frame adds one to the score, so formatTime can show
				// it as elapsed time.
				model.addTimeForBossRush(1);
			}
		}
	}
	
	void updateText(string textname, string newvalue) {
		GameObject text = GameObject.Find(textname);
		tk2dTextMesh textMesh = text.GetComponent<tk2dTextMesh>();
		textMesh.text = newvalue;
	}
	
	void EnemyDie(Transform enemy) {
		questManager.handleKillEnemy(enemy);
		
		// Bosses give score and boss points but do not count toward the combo or the level-up
		// requirement.
		if (enemy.GetComponent<AbstractBossBehaviour>()) {
			EffectsContainer.Instance.showBossDie();
			questManager.handleBossDefeat(enemy);
			model.addScore(enemy.GetComponent<EnemyBehaviour>().pointValue);
			GameModel.GetInstance().addBossFP();
		}
		else {
			model.enemyKills++;
			levelUpRequirement--;
			gui.showSlain(++slayin);
			
			if (enemy.GetComponent<EnemyBehaviour>().defeatBy.IndexOf("arrow") > -1) {
			    // A kill refills the combo timer by 30, or 35 when defeatBy contains "arrow",
			    // capped at 100.
			    slainTimer = Mathf.Clamp(slainTimer + 35, 0, 100);
			}
			else {
				slainTimer = Mathf.Clamp(slainTimer + 30, 0, 100);
			}
			model.updateRank(slayin);
			
			// The level-up starts only when the count reaches exactly zero.
			if (levelUpRequirement == 0) {
				playerLevelUp();
			}
			// The tail effect shows from the 30th kill in a combo.
			if (slayin > 29) {
                starManager.showSlainTail();
			}
			
			if (slayin == 150) {
				GameModel.GetInstance().achievement.complete("YOUR_ACHIEVEMENT_ID_150_SLAIN");
			}
			
			// The count is padded to three digits, e.g. 9 shows as "009".
			updateText("player_level_requriment", levelUpRequirement.ToString().PadLeft(3, '0'));
			
			CoinManager.Instance.checkSpawnCoins(enemy, slayin);
			model.addScore(enemy.GetComponent<EnemyBehaviour>().pointValue);
		}
	}

    public void playerLevelUp() {
		EffectsContainer.Instance.level_up.GetComponent<LevelUpEffect>().show();
        Game.playerControl().setInvincible();
	}

    public void playerLevelUpFinish() {
		if(Game.isBossRush) {
			// Boss rush moves 10 levels at a time and shows the level divided by 10, so 30 shows
			// as 3.
			Game.level += 10;
		} else {
			// A merchant and chest appear when leaving a multiple of 10, before the level is
			// raised.
			if(Game.level % 10 == 0 && Game.level > 0)
            {
                EnemyManager.Instance.spawnMerchantAndChest();
            }
			Game.level = Game.level + 1;
	
			if (Game.level == 120) {
				GameModel.GetInstance().achievement.complete("YOUR_ACHIEVEMENT_ID_120_LEVEL");
			}
		}
		setLevelUpRequirement();
		
		base.SendMessage("LevelUp");
		
		var level = Game.isBossRush ? Game.level / 10 : Game.level;
		updateText("player_level", level.ToString());
		
		// The background is one of eight by tens of levels ((level - 1) / 10, e.g. level 35 gives
		// 3). Above level 81 or in advanced mode it becomes background 8.
		var bg = Mathf.Clamp(Mathf.FloorToInt((Game.level - 1) / 10), 0, 7);
		if (Game.level > 81 || Game.isAdvanced) {
		    bg = 8;
		}

	    FindObjectOfType<BgView>().updateBG(bg);
		
        GameModel.GetInstance().questManager.handleLevelUp();
	}
	
	void collectCoin(CoinBehaviour coin) {
		int type = coin.Type;
		
		if (type == CoinBehaviour.ORB) {
		    // Orbs give no life, but every coin, orbs included, adds 2 to the combo timer.
		    model.debitOrb(1);
		} else {
    		if (type == CoinBehaviour.SILVER) {
    			model.debitGold(1);
    		}
    		else if (type == CoinBehaviour.GOLD) {
    			model.debitGold(2);
    		}
    		else if (type == CoinBehaviour.BIG_GOLD) {
    			model.debitGold(coin.goldAmount);
    		}
    		questManager.handleGoldForLife(type);
    	    Game.playerControl().addLifeFromGold(type);
		}
		slainTimer = Mathf.Clamp(slainTimer + 2, 0, 100);
	}
	
	void setLevelUpRequirement() {
        levelUpRequirement = 9;
        // Kills needed per level: 9 up to level 10, then steps up to 28, and above 80 grows by one
        // per level, e.g. level 85 needs 35.
        if (Game.level > 80) {
            levelUpRequirement = 30 + Game.level - 80;
        }
		else if (Game.level > 70) {
			levelUpRequirement = 28;
		}
		else if (Game.level > 60) {
			levelUpRequirement = 26;
		}
		else if (Game.level > 50) {
			levelUpRequirement = 24;
		}
		else if (Game.level > 40) {
			levelUpRequirement = 22;
		}
		else if (Game.level > 30) {
			levelUpRequirement = 20;
		}
		else if (Game.level > 20) {
			levelUpRequirement = 16;
		}
		else if (Game.level > 10) {
			levelUpRequirement = 12;
		}
		updateText("player_level_requriment", levelUpRequirement.ToString().PadLeft(3, '0'));
	}
	
	public void stopTimer() {
		rushTimerEnabled = false;
		
		// The boss-rush score is the elapsed frame count, so a lower value is faster.
		GameModel.GetInstance().achievement.sendTime(model.getScore());
		
		// A time is saved when no record exists (stored 0) or when it beats the stored one.
		if(PrefsManager.getTime()== 0 ||PrefsManager.getTime() > model.getScore())
		{
			PrefsManager.saveTime(model.getScore());
		}
	}
}
