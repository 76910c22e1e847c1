/*
 * Loads tavern items from XML into four shop lists, chosen by the num attribute of each row's
 * parent element, with each item's sold state read back from saved prefs. Lookups by id or skin go
 * through getList and return null when nothing matches. hasSkin reports whether any taylor item in
 * a fixed id range is marked sold.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;

public class TavernModel
{

	public List<Item> taylorItems;
	public List<Item> graveItems;
	public List<Item> bardItems;
	public List<Item> barkeepItems;
	private static Dictionary<string,int> lm;
	
	public TavernModel ()
	{


	}

	public void parse (TextAsset xml)
	{
		taylorItems = new List<Item> ();
		bardItems = new List<Item> ();
		barkeepItems = new List<Item> ();
		graveItems = new List<Item> ();
		var doc = new XmlDocument ();
		if (xml) {
			doc.LoadXml (xml.text);
		}
		var list = doc.GetElementsByTagName ("ooo_row");
		foreach (XmlNode row in list) {
			XmlNodeList rowNodes = row.ChildNodes;
			var item = Item.parse (rowNodes);
			// Each row must sit inside an element with a num attribute. The same value picks the
			// target list, and a value other than "1" to "4" makes getList return null.
			item.shop = row.ParentNode.Attributes ["num"].Value;
			item.sold = PrefsManager.getSoldItem (item);
			getList (row.ParentNode.Attributes ["num"].Value).Add (item);
		}
		// Runs after every row has loaded, so items 1, 3 and 14 of list "4" end up sold whatever
		// prefs held.
		getItemById (1, "4").sold = true;
		getItemById (3, "4").sold = true;
		getItemById (14, "4").sold = true;
	}

	public List<Item> getList (string list)
	{
		// Keys are num attribute strings: "1" bard, "2" grave, "3" barkeep, "4" taylor; any other
		// key returns null.
		switch (list) {
		case "1":
			return bardItems;
		case "2":
			return graveItems;
		case "3":
			return barkeepItems;
		case "4":
			return taylorItems;
		}
		return null;
	}


	public Item getItemById (int _id, string list)
	{

		foreach (Item item in getList(list)) {
			if (item.id == _id) {
				return item;
			}
		}
		return null;
	}

	public Item getItemBySkin (int _id, string list)
	{
		
		foreach (Item item in getList(list)) {
			if (item.skin == _id) {
				return item;
			}
		}
		return null;
	}

	public bool hasSkin ()
	{
		foreach (Item item in getList(ShopView.SHOP_TAYLOR.ToString())) {
			// Only ids 4 through 13 count, so items 3 and 14, forced sold in parse, never make
			// this true.
			if (item.id > 3 && item.id < 14 && item.sold == true) {
				return true;
			}
		}
		return false;
	}


}
