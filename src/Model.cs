/*
 * Game data model: a lazily created GameModel singleton builds the locale, quest, store, player,
 * tavern and achievement models from text resources, next to plain data types for shop items and
 * friends' scores. Text comes from Locale, whose init must run before textByKey. Item builds its
 * localized name and description keys from its id and reads them through the singleton's locale.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Xml;
using System.Xml.Serialization;

/// <summary>
/// One leaderboard row, filled from the server reply in ServerManager; isPlayer marks the local
/// player's own row.
/// </summary>
public class Friend
{
	public int score;
	public string id;
	public string name;
	public string type;
	public int level;
	public int grave_base;
	public int grave_bottom;
	public int grave_top;
	public bool isPlayer;
	public override string ToString(){
		return name+" "+score+" "+type;
		}
}

public class Locale
{
    public const string EN = "en";
    public const string FR = "fr";
    public const string SP = "sp";
    public const string IT = "it";
    public const string GE = "ge";
    public const string PT = "pt";

    /// <summary>
    /// True for every locale except EN and FR.
    /// </summary>
    public bool isSmallFont()
    {
        return CurrentLocale != EN && CurrentLocale != FR;
    }

    private Dictionary<string, TextItem> items;

    /// <summary>
    /// The constructor replaces this initial value with the saved locale.
    /// </summary>
    private string currentLocale = FR;



    public string CurrentLocale
    {
        get
        {
            return currentLocale;
        }
        set
        {
            // Every assignment is persisted through PrefsManager.
            currentLocale = value;
            PrefsManager.saveLocale(currentLocale);
        }
    }

    public Locale()
    {
        currentLocale = PrefsManager.getLocale();
    }

    public void init()
    {
        // Without the "text" resource the document stays empty, no rows are found and items ends
        // empty, so every later textByKey throws.
        TextAsset xmlFile = Resources.Load("text") as TextAsset;
        items = new Dictionary<string, TextItem>();
        XmlDocument doc = new XmlDocument();
        if (xmlFile)
        {
            doc.LoadXml(xmlFile.text);
        }
        XmlNodeList nodelist = doc.GetElementsByTagName("ooo_row");
        int n = 0;
        foreach (XmlNode node in nodelist)
        {
            XmlNodeList list = node.ChildNodes;
            TextItem item = TextItem.parse(list);
            // Empty keys become nullitem0, nullitem1, … so Dictionary.Add accepts them; a repeated
            // non-empty key still throws.
            if (item.key == "")
            {
                item.key = "nullitem" + n++;
            }
            items.Add(item.key, item);
        }
    }

    public string textByKey(string key)
    {
        // items is null until init runs. A missing key and a key lacking the current locale both
        // throw instead of falling back.
        if (!items.ContainsKey(key))
        {
            throw new Exception("Key " + key + " missing!");
        }
        TextItem text = items[key];
        if (!text.text.ContainsKey(currentLocale))
        {
            throw new Exception("Locale " + currentLocale + " for key " + key + " missing!");
        }
        return text.text[currentLocale];
    }
}
public class Item
{
    public int id;
    public string name;
    public string description;
    public string icon;
    public int cost;
    public int cost_orb;
    public bool sold;
    public int maxlevel;
    public string shop;
    public bool isNew;
    public int skin;
    public string userdata = "280.80 ??????.";

    /// <summary>
    /// Fields map from child tag names. id uses int.Parse and throws on bad text, while costs, max
    /// level and skin use TryParse and become 0 on bad text; isNew is true only for the exact text
    /// "1".
    /// </summary>
    public static Item parse(XmlNodeList nodes)
    {
        Item item = new Item();
        foreach (XmlNode node in nodes)
        {
            if (node.Name == "id")
            {
                item.id = int.Parse(node.InnerText);
            }
            if (node.Name == "title")
            {
                item.name = node.InnerText;
            }
            if (node.Name == "desc")
            {
                item.description = node.InnerText;
            }
            if (node.Name == "icon")
            {
                item.icon = node.InnerText;
            }
            if (node.Name == "cost_gold")
            {
                int.TryParse(node.InnerText, out item.cost);
            }
            if (node.Name == "cost_crystal")
            {
                int.TryParse(node.InnerText, out item.cost_orb);
            }
            if (node.Name == "max_lvl_avaialble")
            {
                int.TryParse(node.InnerText, out item.maxlevel);
            }
            if (node.Name == "skin")
            {
                int.TryParse(node.InnerText, out item.skin);
            }
            if (node.Name == "new")
            {
                item.isNew = node.InnerText == "1";
            }
        }
        return item;

    }

    public bool isArmor()
    {
        // Inclusive: ids 71 through 105.
        return id >= 71 && id <= 105;
    }

    public override string ToString()
    {
        return id + " " + this.name + " " + this.cost + " " + this.description + " " + this.skin;
    }

    public string graveType()
    {

        // For id −4 the name picks the part; any other name falls through, and −4 < 7 gives
        // "base". Otherwise ids below 7 are base, 7–12 top, 13 and up bottom; id 9 gives "top".
        if (id == -4)
        {
            if (name == "1")
            {
                return "top";
            }
            else if (name == "2")
            {
                return "bottom";
            }
            else if (name == "0")
            {
                return "base";
            }
        }
        if (id < 7)
        {
            return "base";
        }
        else if (id < 13)
        {
            return "top";
        }
        return "bottom";

    }

    public string getDescription(int shop)
    {
        string key = string.Empty;
        // An unmatched shop leaves the prefix empty, giving the same key localizedDescription
        // uses; SHOP_BARD with id 5 gives "bard_item5".
        switch (shop)
        {
            case ShopView.SHOP_BARD:
                key = "bard_";
                break;
            case ShopView.SHOP_BARKEEP:
                key = "barkeeper_";
                break;
            case ShopView.SHOP_GRAVEDIGGER:
                key = "grave_";
                break;
            case ShopView.SHOP_TAYLOR:
                key = "taylor_";
                break;
        }
        return GameModel.GetInstance().locale.textByKey(key + "item" + this.id);
    }

    public string getName(int shop)
    {
        string key = string.Empty;
        switch (shop)
        {
            case ShopView.SHOP_BARD:
                key = "bard_";
                break;
            case ShopView.SHOP_BARKEEP:
                key = "barkeeper_";
                break;
            case ShopView.SHOP_GRAVEDIGGER:
                key = "grave_";
                break;
            case ShopView.SHOP_TAYLOR:
                key = "taylor_";
                break;
        }
        // Same prefixes with "itemname"; SHOP_TAYLOR with id 5 gives "taylor_itemname5".
        return GameModel.GetInstance().locale.textByKey(key + "itemname" + this.id);
    }

    public void setSold()
    {
        sold = true;
        PrefsManager.saveSoldItem(this);
    }

	#region localization
    public string localizedName()
    {
        if (id > 0)
        {
            return GameModel.GetInstance().locale.textByKey("itemname" + id);
        }
        else
        {
            return string.Empty;
        }
    }

 	public string localizedDescription()
    {
        // A description containing a newline is returned as is, before any lookup.
        if (description.IndexOf("\n") > -1)
        {
            return description;
        }
        if (id > 0)
        {
            return GameModel.GetInstance().locale.textByKey("item" + id);
        }
        return description;
    }
	#endregion
}
public class GameModel
{
    private static GameModel instance = null;

    public StoreModel store;

    public Locale locale;

    public PlayerModel player;

    public TavernModel tavern;

	public QuestModel quest;
	
	public QuestManager questManager;
	
    public AchievementManager achievement;
	
	public List<Friend> friends=new List<Friend>();
	
	public bool friendsLoaded=false;
	
    public static GameModel GetInstance()
    {
        // Built on first access; clear() drops it, so the next call rebuilds every model and
        // rereads all resources.
        if (instance == null)
        {
            instance = new GameModel();
        }
        return instance;
    }

    public static void clear()
    {
        instance = null;
    }


    public GameModel()
    {
        // GetInstance calls this while instance is still null, so the body runs then; a direct new
        // GameModel() after the singleton exists leaves every model field null.
        if (instance == null)
        {
            // Locale is ready before the other models parse their resources.
            locale = new Locale();
            locale.init();
            questManager = new QuestManager();
            store = new StoreModel();
            TextAsset txasset = Resources.Load("store") as TextAsset;
            store.parse(txasset);
            player = new PlayerModel();
            tavern = new TavernModel();
            txasset = Resources.Load("tavern") as TextAsset;
            tavern.parse(txasset);
            quest = new QuestModel();
            txasset = Resources.Load("quest") as TextAsset;
            quest.parse(txasset);
            achievement = new AchievementManager();
            Debug.Log("init game model");
            InAppManager.init();
        }
    }

    public void addBossFP()
    {
        // Adds Game.level × 8, rounded: level 25 gives 200, level 80 gives 640 plus 200 more, and
        // 50 more when the boss attack did no damage.
        player.fameBossBonus += Mathf.RoundToInt(Game.level * 0.1f * 80f);
        if (Game.level == 80)
        {
            player.fameBossBonus += 200;
        }
        if (!questManager.damagedInBossAttack)
        {
            player.fameBossBonus += 50;
        }
    }
}
