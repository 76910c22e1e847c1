/*
 * Holds the shop catalogue parsed from XML and decides which weapon, armor or food entry each shop
 * slot shows for Game.player and Game.level. getItemById falls back to a freshly built sold-out
 * placeholder instead of null, so slot getters can return its result directly. The per-character
 * id lists in shopItems fix the slot order. Weapon slots skip past entries that are sold or
 * out-levelled, and armor slots are gated by level and character. parse must run before any
 * lookup, and armor descriptions are combined on the first getArmorItem call.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;

/// <summary>
/// Store model.
/// </summary>
public class StoreModel
{

	public List<Item> items;
	/// <summary>
	/// Negative ids tag the placeholder items built by the get…Item methods below.
	/// </summary>
	public const int EXIT = -1;
	public const int FULL_HEALTH = -2;
	public const int SOLD = -3;
	public const int EMPTY = -4;
	/// <summary>
	/// The food item returned by getFoodItem; PlayerModel.init resets its cost to 10.
	/// </summary>
	public const int MEAT = 106;

	/// <summary>
	/// Maps a character name to its weapon ids, and name + "armor" to its armor ids. The position
	/// in each array is the slot order that getItemForStore, getItemForQuest and getArmorItem index
	/// into.
	/// </summary>
	private Dictionary<string, int[]> shopItems;

	/// <summary>
	/// Set after the first getArmorItem call, so initArmorText rewrites descriptions only once per
	/// instance.
	/// </summary>
	private bool armorInitiated;


	/// <summary>
	/// Initializes a new instance of the <see cref="StoreModel"/> class.
	/// </summary>
	public StoreModel ()
	{
		shopItems = new Dictionary<string,int[]> ();
		shopItems.Add ("knight", new int[]{1, 2, 3, 4, 5, 6, 7, 8, 9});
		shopItems.Add ("wizard", new int[]{11, 12, 13, 14, 15, 16, 17, 18, 19});
		shopItems.Add ("knave", new int[]{21, 22, 23, 24, 25, 26, 27, 28, 29});
		shopItems.Add ("archer", new int[]{31, 32, 33, 34, 35, 36, 37, 38, 39});
		shopItems.Add ("tamer", new int[]{41, 42, 43});
		shopItems.Add ("ninja", new int[]{51, 52, 53, 54, 55, 56, 57, 58, 59});

		shopItems.Add ("knight" + "armor", new int[]{71, 72, 73, 75});
		shopItems.Add ("wizard" + "armor", new int[]{76, 77, 78, 79, 80});
		shopItems.Add ("knave" + "armor", new int[]{81, 82, 83, 84});
		shopItems.Add ("archer" + "armor", new int[]{87, 88, 89, 90});
		// The tamer armor list ends with 951, whose name initArmorText blanks; getArmorItem
		// returns the last id of each list as its fallback.
		shopItems.Add ("tamer" + "armor", new int[]{92, 93, 94, 95,951});
		shopItems.Add ("ninja" + "armor", new int[]{96, 97, 98, 99});

	}

	/// <summary>
	/// Init this instance.
	/// </summary>
	public void init ()
	{
		// Scans ids 0 to 199 and clears the sold flag of each parsed item in that range, so a new
		// run starts with nothing marked sold.
		for (int i = 0; i < 200; i++) {
			Item item = getItemById (i);
			if (item != null) {
				item.sold = false;
			}
		}
	}

	/// <summary>
	/// Gets the exit item.
	/// </summary>
	/// <returns>The exit item.</returns>
	public Item getExitItem ()
	{
		// Each call builds a new item, so edits to a returned placeholder do not carry over to
		// later calls.
		Item exitItem = new Item ();
		exitItem.description = GameModel.GetInstance ().locale.textByKey ("shop_exit");
		exitItem.cost = 0;
		exitItem.name = string.Empty;
		exitItem.icon = "merchant_slot_icon_exit";
		exitItem.id = EXIT;
		return exitItem;
	}

	public Item getEmtyItem ()
	{
		Item emptyItem = new Item ();
		// Unlike the other placeholders, this text is fixed rather than localized.
		emptyItem.description = "Empty";
		emptyItem.cost = 0;
		emptyItem.name = "Empty";
		emptyItem.icon = "Empty";
		emptyItem.id = EMPTY;
		return emptyItem;
	}

	/// <summary>
	/// Gets the full health item.
	/// </summary>
	/// <returns>The full health item.</returns>
	public Item getFullHealthItem ()
	{
		Item fullHealthItem = new Item ();
		fullHealthItem.description = GameModel.GetInstance ().locale.textByKey ("item107");
		fullHealthItem.cost = 0;
		fullHealthItem.name = string.Empty;

		// Shares the sold-out icon; only the id and description set it apart from the sold
		// placeholder.
		fullHealthItem.icon = "merchant_slot_icon_soldout";
		fullHealthItem.id = FULL_HEALTH;
		return fullHealthItem;
	}

	/// <summary>
	/// Gets the sold item.
	/// </summary>
	/// <returns>The sold item.</returns>
	public Item getSoldItem ()
	{
		Item soldItem = new Item ();
		soldItem.description = GameModel.GetInstance ().locale.textByKey ("item109");
		soldItem.cost = 0;
		soldItem.name = string.Empty;

		soldItem.icon = "merchant_slot_icon_soldout";
		soldItem.id = SOLD;
		return soldItem;
	}

	/// <summary>
	/// Parse the specified xml.
	/// </summary>
	/// <param name="xml">Xml.</param>
	public void parse (TextAsset xml)
	{
		// Each call replaces the list. A null asset leaves the document empty, so items becomes an
		// empty list rather than null.
		items = new List<Item> ();
		
		var doc = new XmlDocument ();
		if (xml) {
			doc.LoadXml (xml.text);
		}
		var list = doc.GetElementsByTagName ("ooo_row");
		foreach (XmlNode row in list) {
			XmlNodeList rowNodes = row.ChildNodes;
			var item = Item.parse (rowNodes);
        
			items.Add (item);
		}
	}

	private void initArmorText ()
	{
		// Item 73 gets its own text followed by item 74's. The other armor entries get a shared
		// lead text (751, 801, 86, 91 or 952) followed by their own. Lookups go through
		// getItemById, so an absent id resolves to the sold placeholder rather than null.
		getItemById (73).description = getItemById (73).localizedDescription () + "\n" + getItemById (74).localizedDescription ();
		getItemById (76).description = getItemById (751).localizedDescription () + "\n" + getItemById (76).localizedDescription ();
		getItemById (77).description = getItemById (751).localizedDescription () + "\n" + getItemById (77).localizedDescription ();
		getItemById (78).description = getItemById (751).localizedDescription () + "\n" + getItemById (78).localizedDescription ();
		
		getItemById (81).description = getItemById (801).localizedDescription () + "\n" + getItemById (81).localizedDescription ();
		getItemById (82).description = getItemById (801).localizedDescription () + "\n" + getItemById (82).localizedDescription ();
		getItemById (83).description = getItemById (801).localizedDescription () + "\n" + getItemById (83).localizedDescription ();
		
		getItemById (87).description = getItemById (86).localizedDescription () + "\n" + getItemById (87).localizedDescription ();
		getItemById (88).description = getItemById (86).localizedDescription () + "\n" + getItemById (88).localizedDescription ();
		getItemById (89).description = getItemById (86).localizedDescription () + "\n" + getItemById (89).localizedDescription ();
		
		getItemById (92).description = getItemById (91).localizedDescription () + "\n" + getItemById (92).localizedDescription ();
		getItemById (93).description = getItemById (91).localizedDescription () + "\n" + getItemById (93).localizedDescription ();
		getItemById (94).description = getItemById (91).localizedDescription () + "\n" + getItemById (94).localizedDescription ();
		getItemById (95).description = getItemById (91).localizedDescription () + "\n" + getItemById (95).localizedDescription ();
		
		// Blanks the name of the last tamer armor entry, which getArmorItem returns as the tamer's
		// fallback slot.
		getItemById (951).name = string.Empty;
		
		getItemById (96).description = getItemById (952).localizedDescription () + "\n" + getItemById (96).localizedDescription ();
		getItemById (97).description = getItemById (952).localizedDescription () + "\n" + getItemById (97).localizedDescription ();
		getItemById (98).description = getItemById (952).localizedDescription () + "\n" + getItemById (98).localizedDescription ();
	}

	/// <summary>
	/// Gets the item by identifier.
	/// </summary>
	/// <returns>The item by identifier.</returns>
	/// <param name="_id">_id.</param>
	public Item getItemById (int _id)
	{
		// Linear scan where the first match wins, so a duplicate id in a later row is never
		// returned.
		foreach (Item item in items) {
			if (item.id == _id) {
				return item;
			}
		}
		// Never returns null: a miss yields a fresh sold placeholder.
		return getSoldItem ();
	}

	public Item getItemForStore (int pos)
	{
		// The Dictionary indexer throws KeyNotFoundException if Game.player has no weapon list.
		var ids = shopItems [Game.player];
		int lastGone = -1;
		// lastGone ends as the index of the last entry that is sold or whose maxlevel is below
		// Game.level, so available entries before it are passed over too.
		for (int i=0; i<ids.Length; i++) {
			var item = getItemById (ids [i]);
			if (item.sold || item.maxlevel < Game.level) {
				lastGone = i;
			}
		}
		// pos counts forward from lastGone. Example for knight ids 1..9: if positions 0 and 2 are
		// gone, lastGone is 2 and pos 1 gives id 4. If lastGone is 7, pos 2 reaches index 9, past
		// the end, and the sold placeholder is returned.
		if (lastGone + pos >= ids.Length) {
			return getSoldItem (); /// no itema to show	
		}
		return getItemById (ids [lastGone + pos]);
	}
	
	public Item getItemForQuest (int pos)
	{
		// pos indexes the weapon list directly, with no sold or level check; QuestItem.getText
		// uses it to name a weapon in quest text.
		var ids = shopItems [Game.player];
		return getItemById (ids [pos]);
	}
	
	public int[] getTamerItems ()
	{
		var ids = shopItems [Game.player];
		// Has a fixed three slots, and unfilled slots stay 0. For a tamer list of three ids while
		// holding one of them, the result is the other two ids and a trailing 0.
		var others = new int[3];
		int count = 0;
		for (int i=0; i<ids.Length; i++) {
			var item = getItemById (ids [i]);
			// Compares each id against the item the player currently holds.
			if (item.id != Game.playerControl ().getItem ().id) {
				others [count++] = ids [i];
			}
		}
		return others;
	}

	public Item getArmorItem (int pos)
	{

		if (!armorInitiated) {
			initArmorText ();
			armorInitiated = true;
		}

		var ids = shopItems [Game.player + "armor"];
		// The character's last armor id doubles as the fallback returned for every blocked slot.
		var soldItem = getItemById (ids [ids.Length - 1]);
		if (pos >= ids.Length) {
			return soldItem; /// no itema to show	
		}
		var item = getItemById (ids [pos]);
		// Here maxlevel acts as a minimum: an entry whose maxlevel is above Game.level is
		// withheld. This is the reverse of the weapon check in getItemForStore.
		if (item.maxlevel > Game.level) {
			return soldItem; /// no itema to show	
		}
		if (pos == 0 && Game.player == "knight") {
			// The knight's first armor slot is repriced on every call: 150 from level 50, 80 below
			// it.
			item.cost = Game.level >= 50 ? 150 : 80;
		}
		
		// Below level 50, only the first slot is open for knight, the first three for tamer, and
		// the first two for wizard, knave, archer and ninja.
		if (Game.level < 50) {
			if (Game.player == "knight" && pos > 0) {
				return soldItem;	
			}

			if (Game.player == "tamer" && pos > 2) {
				return soldItem;	
			}

			if ((Game.player == "wizard" || Game.player == "knave" || Game.player == "archer" || Game.player == "ninja") && pos > 1) {
				return soldItem;	
			}
		}

		return item;
	}

	public Item getFoodItem ()
	{
		// Knight health is judged by armorLife when armor is worn and by life otherwise. At 100 or
		// more the full-health placeholder is offered instead of meat.
		if (Game.player == "knight") {
			if (Game.playerControl ().getArmorLevel () == 0 && Game.playerControl ().life >= 100) {
				return getFullHealthItem ();
			} else if (Game.playerControl ().getArmorLevel () != 0 && Game.playerControl ().armorLife >= 100) {
				return getFullHealthItem ();
			} else {
				return getItemById (MEAT);
			}
		} else {
			if (Game.playerControl ().life >= 100) {
				return getFullHealthItem ();
			} else {
				return getItemById (MEAT);
			}
		}
	}


}
