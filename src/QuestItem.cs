/*
 * Holds one quest parsed from an XML row: up to five tier goals, where -1 means no goal, and
 * per-tier completion flags (-1 open, 1 done) restored from prefs. currentTier points at the first
 * tier that has a goal and is still open; getTierCount, percent and isComplete all read through
 * it. doStep builds up progress until completeTier marks the tier done. saveQuest then persists
 * the flags and clears that tier's goal, and setTiers moves currentTier on. getText builds the
 * display string, filling in weapon names and the goal.
 */
using System;
using System.Xml;
using ANMiniJSON;
using UnityEngine;

public class QuestItem
{

	public int id;

	public string text;

	public int[] tiers = new int[]{ -1, -1, -1, -1, -1 };
	public string player = string.Empty;

	/// <summary>
	/// Progress toward the current tier's goal; init and resetCurentTier set it back to 0.
	/// </summary>
	public int currentTierCount = 0;

	public int[] completedTiers = new int[]{ -1, -1, -1, -1, -1 };

	int currentTier = 0;

	public QuestItem ()
	{

	}

	public void init ()
	{
		currentTierCount = 0;
	}

	public static QuestItem parse (XmlNodeList nodes)
	{
		QuestItem item = new QuestItem ();

		foreach (XmlNode node in nodes) {
			if (node.Name == "id") {
				// A malformed id makes int.Parse throw, while tier values use TryParse, and a
				// failed TryParse stores 0 in that slot, not -1.
				item.id = int.Parse (node.InnerText);
			}
			if (node.Name == "text") {
				item.text = node.InnerText;
			}
			if (node.Name == "Tier_1") {
				int.TryParse (node.InnerText, out item.tiers [0]);
			}
			if (node.Name == "Tier_2") {
				int.TryParse (node.InnerText, out item.tiers [1]);
			}
			if (node.Name == "Tier_3") {
				int.TryParse (node.InnerText, out item.tiers [2]);
			}
			if (node.Name == "Tier_4") {
				int.TryParse (node.InnerText, out item.tiers [3]);
			}
			if (node.Name == "Tier_5") {
				int.TryParse (node.InnerText, out item.tiers [4]);
			}

			// This runs for every child node, so the category is settled once the id node has been
			// read. Leading zeros are plain decimal in C#. Ids in the gaps, such as 33, 50 or 72,
			// keep an empty category.
			if (item.id >= 001 && item.id <= 032)
				item.player = "global";
			if (item.id >= 034 && item.id <= 049)
				item.player = "boss";
			if (item.id >= 051 && item.id <= 071)
				item.player = "knight";
			if (item.id >= 073 && item.id <= 092)
				item.player = "wizard";
			if (item.id >= 094 && item.id <= 112)
				item.player = "knave";
			if (item.id >= 114 && item.id <= 133)
				item.player = "archer";
			if (item.id >= 135 && item.id <= 158)
				item.player = "tamer";
			if (item.id >= 160 && item.id <= 179)
				item.player = "ninja";
		}
		item.setTiers (PrefsManager.getCompletedQuest (item));
		return item;
	}

	public override string ToString ()
	{
		return id + " " + Json.Serialize (tiers) + " " + Json.Serialize (completedTiers) + text + " ";
	}

	public int getTierCount ()
	{
		// Returns -1 once saveQuest has cleared the current goal, or when the tier has no goal;
		// isComplete treats that as done.
		return tiers [currentTier];
	}

	public int getRank ()
	{
		// Tier 0 gives rank 1, tiers 1–2 give rank 2 and tiers 3–4 give rank 3.
		if (currentTier == 0) {
			return 1;
		}
		if (currentTier == 1 || currentTier == 2) {
			return 2;
		}
		if (currentTier == 3 || currentTier == 4) {
			return 3;
		}
		return 1;
	}

	public void doStep ()
	{
		doStep (1);
	}

	public void doStep (int count)
	{
		currentTierCount += count;
		// Example: with a goal of 5 and a count of 3, doStep(2) reaches 5 and completes the tier;
		// completeTier ignores repeat calls.
		if (currentTierCount >= getTierCount ()) {
			completeTier ();
		}
	}

	public float percent ()
	{
		// Example: 3 of 5 gives 0.6, while a goal of -1 gives a negative ratio that is clamped to
		// 0.
		float per = (currentTierCount * 1f) / (getTierCount () * 1f);
		return Mathf.Clamp (per, 0f, 1f);
	}

	public void saveQuest ()
	{
		PrefsManager.saveCompletedQuest (this, Json.Serialize (completedTiers));
		// Clearing the goal after saving makes isComplete return true and lets setTiers skip this
		// tier.
		tiers [currentTier] = -1;
	}

	public void completeTier ()
	{
		// Ignored in boss rush and when the tier is already flagged, so the GUI and achievement
		// notices fire at most once per tier until resetCurentTier clears the flag.
		if (Game.isBossRush == false && completedTiers [currentTier] == -1) {
			completedTiers [currentTier] = 1;
			// Setting progress to the goal makes percent report 1.
			currentTierCount = tiers [currentTier];
			GUIManager gui = UnityEngine.Object.FindObjectOfType<GUIManager> ();
			if(gui) gui.completeQuest (this);
			GameModel.GetInstance ().achievement.completeQuest (player);
		}

	}

	public void setTiers (string savedTiers)
	{

		// An empty string skips loading and only recomputes currentTier; QuestModel.completeQuest
		// relies on this.
		if (savedTiers != string.Empty) {
			var tierStatus = Json.Deserialize (savedTiers) as System.Collections.Generic.List<object>;
			for (int i = 0; i < tierStatus.Count; i++) {
				completedTiers [i] = Convert.ToInt32 (tierStatus [i]);
			}
		}
		
		// Picks the first tier that has a goal and no completion; if none qualifies, currentTier
		// keeps its previous value.
		for (int i=0; i<5; i++) {
			if (tiers [i] != -1 && completedTiers [i] == -1) {
				currentTier = i;
				break;
			}
		}
	}

	public string getText ()
	{
		String text = GameModel.GetInstance ().locale.textByKey ("quest" + id);
		// A trailing digit N picks entry N of the player's weapon list through
		// StoreModel.getItemForQuest, and "Weapon N" or "Spell N" in the text is swapped for that
		// item's name.
		String lastLetter = text [text.Length - 1].ToString ();
		Int32 itemId;
		String finalString = text;
		
		/// replace weapon text
		if (int.TryParse (lastLetter, out itemId)) {
			finalString = finalString.Replace ("Weapon " + itemId, " " + GameModel.GetInstance ().store.getItemForQuest (itemId).name);
			finalString = finalString.Replace ("Spell " + itemId, " " + GameModel.GetInstance ().store.getItemForQuest (itemId).name);
		}
		
		if (finalString.IndexOf ("^") > -1) {
			int count = getTierCount ();
			// After saveQuest the current goal is -1, so the next defined goal from currentTier
			// onward is shown. Example: tiers {-1, 10, …} at tier 0 shows 10. If no goal remains,
			// "-1" is inserted.
			if (count == -1) { /// quest complete retrive next count
				for (int i = currentTier; i < 5; i++) {
					if (this.tiers [i] != -1) {
						count = this.tiers [i];
						break;
					}
				}
			}
			return finalString.Replace ("^", count.ToString ());
		} else { /// return - 
			return finalString;
		}
	}

	public bool isComplete ()
	{
		return getTierCount () == -1;
	}
	
	public bool isCompleteInGame ()
	{
		// True as soon as completeTier runs, before saveQuest has persisted anything;
		// AbstractQuest.reset checks it.
		return completedTiers [currentTier] == 1;
	}
	
	/// <summary>
	/// Undoes unsaved progress and the in-memory completion flag for the current tier only.
	/// </summary>
	public void resetCurentTier ()
	{
		currentTierCount = 0;
		completedTiers [currentTier] = -1;
	}

}
