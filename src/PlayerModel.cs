using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Player model.
/// </summary>
public class PlayerModel
{
	/// <summary>
	/// The items.
	/// </summary>
	public List<Item> items;
	/// <summary>
	/// The famePoints.
	/// </summary>
	private int famePoints;
	/// <summary>
	/// The gold.
	/// </summary>
	private int gold = 50;
	/// <summary>
	/// The score.
	/// </summary>
	private int score;

	private int orb;
	public delegate void FamePointsBindingDelegate(int v);
	public FamePointsBindingDelegate FPBinding;
	public delegate void GoldBindingDelegate(int v);
	public GoldBindingDelegate GoldBinding;
	public delegate void ScoreBindingDelegate(int v);
	public ScoreBindingDelegate ScoreBinding;
	public delegate void OrbBindingDelegate(int v);
	public OrbBindingDelegate OrbBinding;

	/// <summary>
	/// The rank level.
	/// </summary>
	public int rankLevel;
	/// <summary>
	/// The gold luck.
	/// </summary>
	public int goldLuck;
	/// <summary>
	/// The gold drop base.
	/// </summary>
	public int goldDropBase;
	/// <summary>
	/// The fame combo.
	/// </summary>
	public int fameCombo;
	/// <summary>
	/// The enemy kills.
	/// </summary>
	public int enemyKills;
	/// <summary>
	/// The fame boss bonus.
	/// </summary>
	public int fameBossBonus;
	/// <summary>
	/// Indicates which score multiplayer is active.
	/// </summary>
	public float scoreMultiplier=1;
	
	/// <summary>
	/// The orb for continue.
	/// </summary>
	public int orbForContinue;

	/// <summary>
	/// Initializes a new instance of the <see cref="PlayerModel"/> class.
	/// </summary>
	public PlayerModel ()
	{
		// Each binding starts with a no-op target, so the calls below never run on a null delegate
		// before a view assigns its own.
		FPBinding = new FamePointsBindingDelegate(test);
		GoldBinding = new GoldBindingDelegate(test);
		ScoreBinding = new ScoreBindingDelegate(test);
		OrbBinding = new OrbBindingDelegate(test);
	
		// Fame is loaded once, here; init never resets it, so it carries across runs.
		famePoints = PrefsManager.getFamePoints ();

	}

	/// <summary>
	/// Init this instance.
	/// </summary>
	public void init ()
	{
		// Starting gold is 500 in advanced mode; otherwise 25, with knight 50 and archer 40.
		if (Game.isAdvanced) {
			gold = 500;
		} else {
			gold = 25;
			if (Game.player == "knight") {
				gold = 50;
			}
			if (Game.player == "archer") {
				gold = 40;
			}
		}
		resetCounters();
		// resetCounters zeroes score, so the advanced starting score must be set after it.
		score = Game.isAdvanced ? 50000 : 0;
		
		orb = 0;
		enemyKills = 0;
		orbForContinue = 2;		
		// Pushes the fresh values to listeners only after every field is set.
		setDefaultValueForBinding();
		// The meat price is restored to 10 at the start of every run.
		GameModel.GetInstance().store.getItemById(StoreModel.MEAT).cost = 10;
	}

	/// <summary>
	/// Resets the counters.
	/// </summary>
	private void resetCounters ()
	{
		fameBossBonus = 0;
		rankLevel = 1;
		scoreMultiplier = 1;
		enemyKills = 0;
		fameCombo = 0;
		score = 0;
	}

	private void test (int v)
	{

	}

	/// <summary>
	///  Update Hero rank
	/// </summary>
	/// <param name="slayin">Slayin.</param>
	public void updateRank (int slayin)
	{
		/// Score Rank calculations
		if (slayin < 1) {
			// Rank bands: below 25 is 1, 25 to 99 is 2, 100 to 299 is 3, 300 and up is 4.
			rankLevel = 1;
		} else if (slayin < 25) {
			rankLevel = 1;
		} else if (slayin < 100) {
			rankLevel = 2;
		} else if (slayin < 300) {
			rankLevel = 3;
		} else {
			rankLevel = 4;
		}
		
		/// Fame Points Combo
		if (rankLevel == 2) {
			// Each call adds 1, 2 or 4 to the combo by rank; rank 1 adds nothing.
			fameCombo ++;
		} else if (rankLevel == 3) {
			fameCombo += 2;
		} else if (rankLevel == 4) {
			fameCombo += 4;
		}
		
		/// Score Multiplier
		if (Game.player == "knave") {
			// Rises 0.1 per call, capped at 8 for knave and 5 for others; three calls from 1 give
			// 1.3.
			scoreMultiplier = Mathf.Clamp (scoreMultiplier + 0.1f, 1, 8);
		} else {
			scoreMultiplier = Mathf.Clamp (scoreMultiplier + 0.1f, 1, 5);
			
		}
		
		/// Reset Score Multiplier to 1
		if (slayin == 0) {
			// A slayin of 0 drops the multiplier back to 1 after the increase above.
			scoreMultiplier = 1;
		}

		/// complete quests
		GameModel.GetInstance().questManager.handleComboQuest(slayin);
	}
	/// <summary>
	/// Sets the default value for binding.
	/// </summary>
	public void setDefaultValueForBinding ()
	{
		FPBinding (famePoints);
		GoldBinding (gold);
		ScoreBinding (score);
		OrbBinding (orb);
	}

	/// <summary>
	/// Gets the fame points.
	/// </summary>
	/// <returns>The fame points.</returns>
	public int getFamePoints ()
	{
		return famePoints;
	}

	/// <summary>
	/// Credits the famePoints can be negative.
	/// </summary>
	/// <param name="amount">Amount.</param>
	public bool creditFM (int amount)
	{
		// Refuses and changes nothing when the balance would go below zero; on success both
		// listeners and saved prefs are updated.
		if ((famePoints - amount) >= 0) {
			famePoints -= amount;
			FPBinding (famePoints);
			PrefsManager.saveFamePoints (famePoints);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Debits the famePoints, always positive.
	/// </summary>
	/// <param name="amount">Amount.</param>
	public void debitFM (int amount)
	{
		// Saved on every call; once at 10000, the achievement is requested on every later call.
		famePoints += amount;
		FPBinding (famePoints);
		PrefsManager.saveFamePoints (famePoints);
		if (famePoints >= 10000) {
			GameModel.GetInstance ().achievement.complete ("YOUR_ACHIEVEMENT_ID_FAME_10000");
		}
	}

	/// <summary>
	/// Credits the orb can be negative.
	/// </summary>
	/// <returns><c>true</c>, if orb was creditted, <c>false</c> otherwise.</returns>
	/// <param name="amount">Amount.</param>
	public bool creditOrb (int amount)
	{
		// Same rule as fame, but the orb balance is never saved to prefs.
		if ((orb - amount) >= 0) {
			orb -= amount;
			OrbBinding (orb);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Debits the orb always positive.
	/// </summary>
	/// <param name="amount">Amount.</param>
	public void debitOrb (int amount)
	{
		orb += amount;
		OrbBinding (orb);
	}

	/// <summary>
	/// Gets the orb.
	/// </summary>
	/// <returns>The orb.</returns>
	public int getOrb ()
	{
		return orb;
	}

	/// <summary>
	/// Debits the gold always positive
	/// </summary>
	/// <param name="amount">Amount.</param>
	public void debitGold (int amount)
	{
		// The quest handler gets both the new total and the amount added.
		gold += amount;
		GoldBinding (gold);

		/// check for gold quest
		GameModel.GetInstance().questManager.handleGold(gold, amount);
	}

	/// <summary>
	/// Credits the gold allways negative
	/// </summary>
	/// <param name="amount">Amount.</param>
	public bool creditGold (int amount)
	{
		// The spent-gold achievement counts only spends that succeed.
		if ((gold - amount) >= 0) {
			gold -= amount;
			GoldBinding (gold);

			// check for spent gold achievement
			GameModel.GetInstance ().achievement.spentGold (amount);

			return true;
		}
		return false;
	}

	/// <summary>
	/// Gets the score.
	/// </summary>
	/// <returns>The score.</returns>
	public int getScore ()
	{
		return score;
	}

	/// <summary>
	/// Adds the score.
	/// </summary>
	/// <param name="s">S.</param>
	public void addScore (int s)
	{
		if (Game.isBossRush == false) {
			// Adds floor(s * multiplier); 15 at 1.3 gives 19. Boss rush ignores this path
			// entirely.
			score += Mathf.FloorToInt (s * scoreMultiplier);	
			ScoreBinding (score);
			// Both thresholds are checked on every call, so completion can be requested
			// repeatedly.
			if (score >= 100000) {
				GameModel.GetInstance().achievement.complete("YOUR_ACHIEVEMENT_ID_SCORE_100000");
			}
			if (score >= 500000) {
				GameModel.GetInstance().achievement.complete("YOUR_ACHIEVEMENT_ID_SCORE_500000");
			}
		}
	}

	public void addTimeForBossRush (int s)
	{
		// In boss rush the score holds added time, with no multiplier.
		if (Game.isBossRush == true) {
			score +=  s;	
			ScoreBinding (score);
		}
	}

	public bool creditGoldAndOrb (Item item)
	{

		// Both balances are checked before either is charged, so neither is spent unless both
		// suffice.
		if (orb - item.cost_orb >= 0 && gold - item.cost >= 0) {
			creditGold (item.cost);
			creditOrb (item.cost_orb);
			return true;
		} 
		return false;

	}

	public void continueGame ()
	{
		creditOrb (orbForContinue);
		// The continue price goes 2, 4, 6 within a run; init puts it back to 2.
		orbForContinue += 2; /// so next time you ask for the item, you have to pay more :D
		// resetCounters zeroes score, so it is kept and restored; rank, multiplier and combo still
		// reset.
		int keptScore = score;
		resetCounters ();
		score = keptScore;
		setDefaultValueForBinding ();

	} 
}
