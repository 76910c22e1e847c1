/*
 * Keeps game progress and settings in Unity PlayerPrefs through static save/get pairs: each save
 * writes one key and flushes with PlayerPrefs.Save, and each getter returns a default when the key
 * is missing. A new best score and a grave item also ask any ServerManager in the scene to save.
 * getData packs the stored values, sold tavern items, grave items and completed quest tiers into
 * one JSON object string. setData writes such a string back into PlayerPrefs, then rebuilds
 * GameModel and loads the title screen. Key names built at run time ("quest"+id,
 * "item"+shop+"_"+id, "graveitem"+type) must match between the per-item methods and these two.
 */
using UnityEngine;
using System.Collections.Generic;

using MiniJSON;

public class PrefsManager {

	private const string ACTIVE_QUESTS="ACTIVE_QUESTS";

	private const string FAME_POINTS="FAME_POINTS";
	
	/// <summary>
	/// Stores quest ids as comma-separated text: the boss id, then the global id, then each
	/// character quest id in dictionary order. A null boss with a present global quest gives a
	/// leading comma; for example, null, id 7 and one character quest with id 3 give ",7,3".
	/// </summary>
	public static void saveActiveQuests(QuestItem _bossQuest, QuestItem _globalQuest, Dictionary<string,QuestItem> _charQuest){
		string data=string.Empty;
		if(_bossQuest!=null){
			data+=_bossQuest.id.ToString();
		}
		if(_globalQuest!=null){
			data+=","+_globalQuest.id.ToString();
		}
		
		foreach(KeyValuePair<string, QuestItem> item in _charQuest){
			data+=","+item.Value.id.ToString();
		}

		PlayerPrefs.SetString(ACTIVE_QUESTS, data);
		
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Returns the raw text written by saveActiveQuests, or an empty string when nothing is stored;
	/// splitting it is left to the caller.
	/// </summary>
	public static string getActiveQuests(){
		return PlayerPrefs.GetString(ACTIVE_QUESTS); 
	}	
	
	/// <summary>
	/// Tiers are stored under "quest"+id; getData exports only quests whose entry is non-empty.
	/// </summary>
	public static void saveCompletedQuest(QuestItem questItem, string completedTiers) {
		Debug.Log ("complete "+questItem.id+completedTiers);
		PlayerPrefs.SetString("quest"+questItem.id, completedTiers);
		PlayerPrefs.Save();
	}
	
	public static string getCompletedQuest(QuestItem questItem) {
		return PlayerPrefs.GetString("quest"+questItem.id, string.Empty);
	}
	
	
	public static void saveFamePoints(int value) {
		PlayerPrefs.SetInt(FAME_POINTS, value);
		PlayerPrefs.Save();
	}
	
	public static int getFamePoints() {
		return PlayerPrefs.GetInt(FAME_POINTS, 0);
	}

	

	private const string SCORE="score";

	/// <summary>
	/// The player name and level of the best score; they are written only together with it.
	/// </summary>
	private static string SCORE_PLAYER="score_player";

	private static string LEVEL_PLAYER="level_player";
	
	private const string LAST_SCORE="lastscore";
	
	/// <summary>
	/// Only a value above the stored best replaces score, player and level and triggers a server
	/// save, but the last score is written every call. Example: with a best of 120, saving 90
	/// changes only lastscore to 90.
	/// </summary>
	public static void saveScore(int value) {
		int score=getScore();
		
		if(value>score){
			PlayerPrefs.SetInt(SCORE, value);
			PlayerPrefs.SetString(SCORE_PLAYER, Game.player);
			PlayerPrefs.SetInt(LEVEL_PLAYER, Game.level);

			// FindObjectOfType gives null when no ServerManager is in the scene, and the Unity
			// object test then skips the save.
			ServerManager manager=MonoBehaviour.FindObjectOfType<ServerManager>();
			
			if(manager){
				manager.save();
			}
			
			
		}
		PlayerPrefs.SetInt(LAST_SCORE, value);

	
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// Same best-score rule as saveScore, but with the player and level passed in, and no
	/// last-score write or server save.
	/// </summary>
	public static void updateScore(int value, string player, int level) {
		int score=getScore();
		
		if(value>score){
			PlayerPrefs.SetInt(SCORE, value);
			PlayerPrefs.SetString(SCORE_PLAYER, player);
			PlayerPrefs.SetInt(LEVEL_PLAYER, level);			
		}

		PlayerPrefs.Save();
	}
	
	public static string getScorePlayer() {
		// Same "knight" default that getData exports when no best score player is stored.
		return PlayerPrefs.GetString(SCORE_PLAYER, "knight");
	}
	
	public static int getScore() {
		return PlayerPrefs.GetInt(SCORE, 0);
	}
	
	public static int getLevel() {
		return PlayerPrefs.GetInt(LEVEL_PLAYER, 0);
	}
	
	public static int getLastScore() {
		return PlayerPrefs.GetInt(LAST_SCORE, 0);
	}



	private const string SKIN="skin";

	public static void saveSkin(int value) {
		PlayerPrefs.SetInt(SKIN, value);
		PlayerPrefs.Save();
	}
	
	public static int getSkin() {
		return PlayerPrefs.GetInt(SKIN, 14);
	}



	private const string DRAGON_SCALE="dragon_scale";
	
	public static void saveDragonScale(int value) {
		PlayerPrefs.SetInt(DRAGON_SCALE, value);
		PlayerPrefs.Save();
	}
	
	public static int getDragonScale() {
		return PlayerPrefs.GetInt(DRAGON_SCALE, 0);
	}

	

	private const string PAUSE_LEVELUP="pause_levelup";
	
	public static void savePauseLevel(int value) {
		PlayerPrefs.SetInt(PAUSE_LEVELUP, value);
		PlayerPrefs.Save();
	}
	
	public static int getPauseLevel() {
		return PlayerPrefs.GetInt(PAUSE_LEVELUP, 1);
	}



	private const string MODE="mode";

	public static void saveMode(string value) {
		PlayerPrefs.SetString(MODE, value);
		PlayerPrefs.Save();
	}
	
	public static string getMode() {
		return PlayerPrefs.GetString(MODE, "100");
	}

	

	private const string CHARACTERS="characters";
	
	public static void saveCharacters(string value) {
		PlayerPrefs.SetString(CHARACTERS, value);
		PlayerPrefs.Save();
	}
	
	public static string getCharacters() {
		return PlayerPrefs.GetString(CHARACTERS, "100000");
	}



	private static string LOCALE="locale";

	public static void saveLocale(string value) {
		PlayerPrefs.SetString(LOCALE, value);
		PlayerPrefs.Save();
	}
	
	public static string getLocale() {
		return PlayerPrefs.GetString(LOCALE, Locale.EN);
	}
	
	

	/// <summary>
	/// The key joins shop and id, so equal ids in different shops are separate flags; getSoldItem
	/// treats any stored value other than 1 as unsold.
	/// </summary>
	public static void saveSoldItem(Item item) {
		PlayerPrefs.SetInt("item"+item.shop+"_"+item.id, 1);
		PlayerPrefs.Save();
	}
	
	public static bool getSoldItem(Item item) {
		return PlayerPrefs.GetInt("item"+item.shop+"_"+item.id, 0)==1;
	}
	
	
	/// <summary>
	/// One slot per grave type, so a later item of the same type overwrites the earlier id;
	/// getGraveItem returns -4 while a slot is empty.
	/// </summary>
	public static void saveGraveItem(Item item) {
		PlayerPrefs.SetInt("graveitem"+item.graveType(), item.id);
		PlayerPrefs.Save();
		
		ServerManager manager=MonoBehaviour.FindObjectOfType<ServerManager>();
		
		if(manager){
			manager.save();
		}
	}
	
	public static int getGraveItem(string type) {
		return PlayerPrefs.GetInt("graveitem"+type, -4);
	}

	

	private static string CONTROLS="controls";
	
	public static void saveControls(int value) {
		PlayerPrefs.SetInt(CONTROLS, value);
		PlayerPrefs.Save();
	}
	
	public static int getControls() {
		return PlayerPrefs.GetInt(CONTROLS, 1);
	}

	
	private static string SOUND="sound";

	public static void saveSound(int value) {
		PlayerPrefs.SetInt(SOUND, value);
		PlayerPrefs.Save();
	}
	
	public static int getSound() {
		return PlayerPrefs.GetInt(SOUND, 1);
	}



	private static string BGSOUND="bgsound";

	public static void saveBgSound(int value) {
		PlayerPrefs.SetInt(BGSOUND, value);
		PlayerPrefs.Save();
	}
	
	public static int getBgSound() {
		return PlayerPrefs.GetInt(BGSOUND, 1);
	}



	/* RATE */
	private static string RATECOUNTER="ratecounter";
	private static string RATEDISPLAYCOUNTER="ratedispcount";
	

	public static void saveRateCounter(int value) {
		PlayerPrefs.SetInt(RATECOUNTER, value);
		PlayerPrefs.Save();
	}
	
	public static int getRateCounter() {
		return PlayerPrefs.GetInt(RATECOUNTER, 3);
	}
	
	public static void saveRatePopupDisplayCount(int value) {
		PlayerPrefs.SetInt(RATEDISPLAYCOUNTER, value);
		PlayerPrefs.Save();
	}
	
	public static int getRatePopupDisplayCount() {
		return PlayerPrefs.GetInt(RATEDISPLAYCOUNTER, 0);
	}
	
	private static string SCANLINE="skanline";

	public static void saveScanline(string value) {
		PlayerPrefs.SetString(SCANLINE, value);
		PlayerPrefs.Save();
	}
	
	public static string getScanline() {
		return PlayerPrefs.GetString(SCANLINE, "no");
	}





	
	private const string BEST_TIME="best_time";
	
	public static void saveTime(int value) {
		PlayerPrefs.SetInt(BEST_TIME, value);
		PlayerPrefs.Save();
	}
	
	public static int getTime() {
		return PlayerPrefs.GetInt(BEST_TIME, 0);
	}
	
	/// <summary>
	/// Reads the flag before setting it, so only the first call ever returns true; every later
	/// call, even in the same session, returns false.
	/// </summary>
	public static bool isFirstRun() {
		int value=PlayerPrefs.GetInt("firstrun", 0);
		PlayerPrefs.SetInt("firstrun", 1);
		PlayerPrefs.Save();
		return value==0;
	}






	


	
	private const string SIGNIN="signin";

	private const string FIRSTSIGN="firstSign";
	
	public static void changeSign(int i){
		PlayerPrefs.SetInt(SIGNIN, i);
		PlayerPrefs.Save();
	}
	
	public static bool signIn(){
		return PlayerPrefs.GetInt(SIGNIN, 0)==1;
	}
	
	/// <summary>
	/// True while FIRSTSIGN is unset or 0.
	/// </summary>
	public static bool firstSign(){
		return PlayerPrefs.GetInt(FIRSTSIGN, 0)==0;
	}
	
	/// <summary>
	/// Each JSON value whose text parses as an int is stored with SetInt, except characters and
	/// mode, which stay strings even when all digits. Example: {"skin":14,"mode":"100"} gives
	/// SetInt("skin",14) and SetString("mode","100"). Values whose text is not an integer are
	/// stored as strings.
	/// </summary>
	public static void setData(string data){
		Dictionary<string,object> values=Json.Deserialize(data) as Dictionary<string,object>;
		
		int i=0;
		
		foreach(KeyValuePair<string,object> item in values){
			Debug.Log (item.Key+" "+item.Value+" "+int.TryParse(item.Value.ToString(), out i));
						
			if(int.TryParse(item.Value.ToString(), out i) && item.Key!=CHARACTERS && item.Key!=MODE){
				PlayerPrefs.SetInt(item.Key, i);
			}
			else{
				PlayerPrefs.SetString(item.Key, item.Value.ToString());
			}
		}
		
		// GameModel is cleared and fetched again only after all keys are written, so the next
		// instance is built with the new values in place; the title scene is loaded last.
		GameModel.clear();
		GameModel.GetInstance();

		ScreenManager.loadScene(ScreenManager.TITLE);
	}
	
	/// <summary>
	/// Builds the JSON by string concatenation, reading each key with the same default its getter
	/// uses, so unset prefs are exported as those defaults.
	/// </summary>
	public static string getData(){
		string data=string.Empty;
	
		data+="\""+ACTIVE_QUESTS+"\":\""+PlayerPrefs.GetString(ACTIVE_QUESTS, string.Empty)+"\",";
		
		data+="\""+FAME_POINTS+"\":"+PlayerPrefs.GetInt(FAME_POINTS, 0)+",";
		
		data+="\""+SCORE+"\":"+PlayerPrefs.GetInt(SCORE, 0)+",";
		
		data+="\""+LAST_SCORE+"\":"+PlayerPrefs.GetInt(LAST_SCORE, 0)+",";
		data+="\""+SCORE_PLAYER+"\":\""+PlayerPrefs.GetString(SCORE_PLAYER, "knight")+"\",";
		data+="\""+LEVEL_PLAYER+"\":"+PlayerPrefs.GetInt(LEVEL_PLAYER, 0)+",";
		
		data+="\""+MODE+"\":\""+PlayerPrefs.GetString(MODE, "100")+"\",";
		data+="\""+CHARACTERS+"\":\""+PlayerPrefs.GetString(CHARACTERS, "100000")+"\",";
		
		data+="\""+SKIN+"\":"+PlayerPrefs.GetInt(SKIN, 14)+",";
		
		data+="\""+DRAGON_SCALE+"\":"+PlayerPrefs.GetInt(DRAGON_SCALE, 0)+",";
		

		data+="\""+PAUSE_LEVELUP+"\":"+PlayerPrefs.GetInt(PAUSE_LEVELUP, 1)+",";
		
		data+="\""+BEST_TIME+"\":"+PlayerPrefs.GetInt(BEST_TIME, 0)+",";
		
		data+="\""+LOCALE+"\":\""+PlayerPrefs.GetString(LOCALE, Locale.EN)+"\",";
		// controls is written as a quoted string though stored as an int; setData turns it back
		// into an int because its text is numeric.
		data+="\""+CONTROLS+"\":\""+PlayerPrefs.GetInt(CONTROLS, 1)+"\",";
		data+="\""+SOUND+"\":"+PlayerPrefs.GetInt(SOUND, 1)+",";
		data+="\""+BGSOUND+"\":"+PlayerPrefs.GetInt(BGSOUND, 1)+",";
		// scanline is the last fixed entry and has no trailing comma; every entry appended after
		// it starts with its own comma.
		data+="\""+SCANLINE+"\":\""+PlayerPrefs.GetString(SCANLINE, "no")+"\"";
		
		TavernModel tavern=GameModel.GetInstance().tavern;
		
		// Scans tavern lists "1" to "4" and exports only sold items, as "item<shop>_<id>":1, the
		// same key saveSoldItem writes.
		for(int i=1; i<5 ; i++){
			foreach(Item item in tavern.getList(i+string.Empty)){
				if(getSoldItem(item)){
					data+=",\"item"+item.shop+"_"+item.id+"\":1";
				}
			}
		}
		
		// The three grave slots are exported with the -4 empty default, so setData restores empty
		// slots as -4.
		data+=",\"graveitemtop\":"+PlayerPrefs.GetInt("graveitemtop", -4);
		data+=",\"graveitembase\":"+PlayerPrefs.GetInt("graveitembase", -4);
		data+=",\"graveitembottom\":"+PlayerPrefs.GetInt("graveitembottom", -4);
		
		QuestModel quest=GameModel.GetInstance().quest;
		
		// Only quests with a non-empty tier string are exported, matching what saveCompletedQuest
		// stored.
		foreach(QuestItem item in quest.items){
			if(getCompletedQuest(item)!=string.Empty){
				data+=",\"quest"+item.id+"\":\""+PlayerPrefs.GetString("quest"+item.id)+"\"";
			}
		}

		// Wraps the entries in braces to make a single JSON object.
		data="{"+data+"}";

		Debug.Log(data);

		// The result is also kept under "json"; this method does not call PlayerPrefs.Save.
		PlayerPrefs.SetString("json", data);
		
		return data;
	}
	
}
