/*
 * Keeps the parsed quest list and the three active quests shown by position: 1 is the current
 * character's, 2 a global one and 3 a boss one. On parse, active quest ids are restored from prefs
 * or else drawn at random. Each get method replaces its quest when it is missing or complete, then
 * saves the active set. Draws favour the lowest open tier within a fixed range of list positions,
 * with id 999 as a placeholder meaning nothing is left. The complete methods finish and persist a
 * tier, then clear the slot so the next get draws again.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;
using Random = UnityEngine.Random;

public class QuestModel
{

	public List<QuestItem> items;
	private QuestItem __bossQuest;
	private QuestItem __globalQuest;
	/// <summary>
	/// Active character quests keyed by the quest's player category.
	/// </summary>
	private Dictionary<string,QuestItem> __charQuest;

	
	public QuestModel ()
	{
		__charQuest = new Dictionary<string, QuestItem> ();
	}

	public void init ()
	{
		// Covers positions 1 to 3; fetching may draw a replacement quest before its counter is
		// reset.
		for (int i = 1; i < 4; i++) {
			getQuestByPos (i).init ();
		}
	}

	public void parse (TextAsset xml)
	{
		items = new List<QuestItem> ();
		
		var doc = new XmlDocument ();
		if (xml) {
			doc.LoadXml (xml.text);
		}
		// A null asset leaves the document empty, so items stays an empty list.
		var list = doc.GetElementsByTagName ("ooo_row");
		foreach (XmlNode row in list) {
			XmlNodeList rowNodes = row.ChildNodes;
			var item = QuestItem.parse (rowNodes);
			items.Add (item);
		}
		string activeQuests = PrefsManager.getActiveQuests ();
		if (activeQuests != string.Empty) {
			// The saved string is parsed as boss id, global id, then character quest ids,
			// separated by commas. Entries with id 999 are kept out of the character map, and
			// Dictionary.Add throws if two saved ids share a player category.
			string[] quests = activeQuests.Split (","[0]);
			Debug.Log ("loaded quests " + activeQuests);
			__bossQuest = getItemById (int.Parse (quests [0]));
			__globalQuest = getItemById (int.Parse (quests [1]));
			for (int i=2; i<quests.Length; i++) {
				var quest = getItemById (int.Parse (quests [i]));
				if (quest.id != 999) {
					__charQuest.Add (quest.player, quest);
				}
			}
		} else {
			// Each getter saves the active set as soon as it draws.
			getBossQuest ();
			getCharQuest (Game.player);
			getGlobalQuest ();
		}
	}

	public QuestItem getItemById (int _id)
	{
		// 999 returns a new blank placeholder each time instead of a list entry; any other unknown
		// id returns null.
		if (_id == 999) {
			return completeQuestItem ();
		}
		foreach (QuestItem item in items) {
			if (item.id == _id) {
				return item;
			}
		}
		return null;
	}

	private void shuffle (List<QuestItem> list)
	{
		// Knuth shuffle algorithm
		var n = list.Count;
		while (n > 1) {
			n--;
			// k covers 0..n inclusive, because Random.Range with ints excludes the upper bound.
			// The list passed in is shuffled in place.
			var k = Random.Range (0, n + 1);
			var value = list [k];
			list [k] = list [n];
			list [n] = value;
		}
	}

	private QuestItem completeQuestItem ()
	{
		// Its tiers are all -1, so isComplete is true and the next get call draws again.
		return new QuestItem (){ text = string.Empty, id = 999 };
	}

	private QuestItem getRandomByTier (List<QuestItem> list)
	{
		// Tier 0 is checked across the whole shuffled list before tier 1, and so on. The pick is
		// therefore random only among quests whose lowest open tier is the lowest one available.
		shuffle (list);
		for (var i = 0; i < 5; i++) {
			foreach (var it in list) {
				if (it.tiers [i] != -1 && it.completedTiers [i] == -1) {
					return it;
				}
			}
		}
		return completeQuestItem ();

	}

	private void saveActiveQuests ()
	{
		PrefsManager.saveActiveQuests (__bossQuest, __globalQuest, __charQuest);
	}

	public QuestItem getBossQuest ()
	{
		if (__bossQuest == null || __bossQuest.isComplete ()) {
			// GetRange copies list positions 34 to 49 (16 entries), so shuffling the copy leaves
			// items unchanged. Positions, not ids, select the range.
			var itms = items.GetRange (34, 50 - 34);
			__bossQuest = getRandomByTier (itms);
			saveActiveQuests ();
		}
		return __bossQuest;
	}

	public QuestItem getGlobalQuest ()
	{
		if (__globalQuest == null || __globalQuest.isComplete ()) {
			// Copies list positions 1 to 32.
			var itms = items.GetRange (1, 32);
			__globalQuest = getRandomByTier (itms);
			saveActiveQuests ();
		}
		return __globalQuest;
	}

	public QuestItem getCharQuest (string character)
	{
		if (!__charQuest.ContainsKey (character) || __charQuest [character].isComplete ()) {
			// Defaults to positions 51 to 71 for any name not listed below, knight included.
			var itms = items.GetRange (51, 72 - 51);
			switch (character) {
			case "wizard":
				itms = items.GetRange (73, 93 - 73);
				break;
			case "knave":
				itms = items.GetRange (94, 113 - 94);
				break;
			case "archer":
				itms = items.GetRange (114, 134 - 114);
				break;
			case "tamer":
				itms = items.GetRange (135, 159 - 135);
				break;
			case "ninja":
				itms = items.GetRange (160, 180 - 160);
				break;
			}
			if (__charQuest.ContainsKey (character)) {
				__charQuest [character] = getRandomByTier (itms);
			} else {
				__charQuest.Add (character, getRandomByTier (itms));
			}
			saveActiveQuests ();
		}
		return __charQuest [character];
	}

	public void completeCharQuest (string selectedCharacter)
	{
		// Throws KeyNotFoundException if the character has no active quest.
		completeQuest (__charQuest [selectedCharacter]);
		__charQuest.Remove (selectedCharacter);
	}

	public void completeGlobalQuest ()
	{
		completeQuest (__globalQuest);
		__globalQuest = null;
	}

	public void completeBossQuest ()
	{
		completeQuest (__bossQuest);
		__bossQuest = null;
	}

	private void completeQuest (QuestItem item)
	{
		// completeTier does nothing in boss rush, but saveQuest still runs and clears the current
		// goal.
		item.completeTier ();
		item.saveQuest ();
		// An empty string makes setTiers only advance currentTier to the next open tier.
		item.setTiers (string.Empty);
	}

	public QuestItem getQuestByPos (int i)
	{
		if (i == 1) {
			return getCharQuest (Game.player);
		} else if (i == 2) {
			return getGlobalQuest ();
		} else if (i == 3) {
			return getBossQuest ();
		}
		return null;
	}

	public void updateQuest (int i)
	{
		if (i == 1) {
			// Drops the active quest without completing it, and the new draw may pick the same
			// quest again.
			__charQuest.Remove (Game.player);
			getCharQuest (Game.player);
		} else if (i == 2) {
			__globalQuest = null;
			getGlobalQuest ();
		} else if (i == 3) {
			__bossQuest = null;
			getBossQuest ();
		}
	}

	/// <summary>
	/// Resets the quests.
	/// </summary>
	public void resetQuests ()
	{
		// Undoes unsaved progress on all three active quests, drawing replacements first where
		// needed.
		getCharQuest (Game.player).resetCurentTier ();
		getGlobalQuest ().resetCurentTier ();
		getBossQuest ().resetCurentTier ();
	}

	public int getOpenQuestCount (string player)
	{
		var count = 0;
		foreach (var it in items) {
			if (it.player == player) {
				for (var i = 0; i < 5; i++) {
					// Counts open tiers, not quests: a quest with goals in three tiers and the
					// first one done adds 2.
					if (it.tiers [i] != -1 && it.completedTiers [i] == -1) {
						count++;
					}
				}
			}
		}
		return count;
	}
}
