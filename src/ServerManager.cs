/*
 * Syncs scores with a web leaderboard. loadFriendList asks GooglePlayManager for connected
 * players, or just raises onFriendsLoad if friends are already loaded. OnFriendListLoaded joins
 * their ids with '|' and calls load, whose coroutine parses the reply into GameModel.friends,
 * highest score first. save uploads the local score with an MD5 hash and re-sorts the cached list.
 * Network calls run only when connected() is true.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Security.Cryptography;

public class ServerManager:MonoBehaviour
{
public static string SERVER = "http://203.0.113.10/slayin/";
	public static string HST_KEY="HASH_KEY_PLACEHOLDER";	
	/// <summary>
	/// The index in this array is the character type number sent to and read from the server.
	/// </summary>
	private string[] chars=new string[]{"knight","wizard","knave","archer","tamer","ninja"};

	public event Action onFriendsLoad;
	
	
	public static void init()
	{
	
	}
	
	
	public void load(string friends)
	{
	
	if(connected()){
	
	
		string url = SERVER+"get_score.php?&gamecenter_names="+friends;
		Debug.Log ("load "+url);
		
		WWW www = new WWW (url);
		StartCoroutine(WaitForLoadRequest(www));
		}
	}
	
		
		
		private IEnumerator WaitForLoadRequest(WWW www)
		{
			yield return www;
			if (www.error == null)
			{
				Debug.Log("WWW Ok!: " + www.text);
				// The reply is flat: each seven fields are id, score, character index, grave base,
				// bottom, top and level; "a|1200|3|…" makes an archer with 1200.
				string[] data=www.text.Split(new Char[] {'|'});
				
				GameModel.GetInstance().friends=new List<Friend>();
				string id=SA_Singleton<GooglePlayManager>.instance.player.playerId;
				for(int i=0;i<data.Length;i+=7){
					Friend f=new Friend();
					f.id=data[i].Trim();
					f.score=int.Parse(data[i+1]);
					f.type=chars[int.Parse(data[i+2])];
					f.grave_base=int.Parse(data[i+3]);
					f.grave_bottom=int.Parse(data[i+4]);
					f.grave_top=int.Parse(data[i+5]);
					f.level=int.Parse(data[i+6]);
					// The local player's row uses the signed-in player's name and writes the
					// server score back to prefs; other names come from GetPlayerById.
					if(f.id==id){
						f.name=SA_Singleton<GooglePlayManager>.instance.player.name;
						f.isPlayer=true;
						PrefsManager.updateScore(f.score,f.type,f.level);
					}else{
						f.name= SA_Singleton<GooglePlayManager>.instance.GetPlayerById(f.id).name;
					}
					GameModel.GetInstance().friends.Add(f);
				}
				// Comparing f2 to f1 sorts descending.
				GameModel.GetInstance().friends.Sort(delegate(Friend f1, Friend f2) { return f2.score.CompareTo(f1.score); });
				// Handlers run before friendsLoaded is set, so they still see false.
				if(onFriendsLoad!=null){
					onFriendsLoad();
				}
				GameModel.GetInstance().friendsLoaded=true;
			}
			else
			{
				Debug.Log("WWW Error: "+ www.error);
			}    
		}
	
	
    public void save()
    {
		if(connected()){
		// −1 if the saved character is not in chars.
		int type= getCharOrder(PrefsManager.getScorePlayer());
		string id=SA_Singleton<GooglePlayManager>.instance.player.playerId;
		// The hashed string holds the query values in the same order, followed by HST_KEY, which
		// is not sent itself.
		string hashing=id+PrefsManager.getScore()+type+PrefsManager.getGraveItem("base")+PrefsManager.getGraveItem("bottom")+PrefsManager.getGraveItem("top")+PrefsManager.getLevel()+HST_KEY;
		
		string hash=ComputeHash(hashing);
		string url = SERVER+"upload_score.php?&gamecenter_name="+id+"&highscore="+PrefsManager.getScore()+"&character_type="+type+"&GraveA="+PrefsManager.getGraveItem("base")+"&GraveB="+PrefsManager.getGraveItem("bottom")+"&GraveC="+PrefsManager.getGraveItem("top")+"&player_level="+PrefsManager.getLevel()+"&hash="+hash;
		
		Debug.Log ("save"+url);
		WWW www = new WWW (url);
		StartCoroutine(WaitForRequest(www));
			
			// The local list changes at once, without waiting for the upload result, which
			// WaitForRequest only logs.
			if(GameModel.GetInstance().friends!=null && GameModel.GetInstance().friends.Count>0){
				foreach(Friend f in GameModel.GetInstance().friends){
					if(f.isPlayer){
						f.score=PrefsManager.getScore();
						f.type=PrefsManager.getScorePlayer();
					}
				}
				
				GameModel.GetInstance().friends.Sort(delegate(Friend f1, Friend f2) { return f2.score.CompareTo(f1.score); });
				
			}
			
		}
    }
	
	private IEnumerator WaitForRequest(WWW www)
		{
			yield return www;
			if (www.error == null)
			{
				Debug.Log("WWW Ok!: " + www.text);
			}
			else
			{
				Debug.Log("WWW Error: "+ www.error);
			}    
		}
	
	
	private string ComputeHash(string s)
	{
    	System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create();
    	byte[] data = md5.ComputeHash(System.Text.Encoding.Default.GetBytes(s));
    	StringBuilder sBuilder = new StringBuilder();
    	
    	// Loop through each byte of the hashed data and format each one as a hexadecimal string.
    	for (var i=0;i<data.Length;i++)
    	{
        	// "x2" gives two lowercase hex digits per byte, 32 characters for MD5's 16 bytes.
        	sBuilder.Append(data[i].ToString("x2"));
    	}
		
		return sBuilder.ToString();
	}
	
	
	private int getCharOrder(string character){
		
		for(int i=0;i<chars.Length;i++){
			if(chars[i]==character){
				return i;
				}
		} 
		return -1;
	}
	
	
    public static bool connected()
	{
		return GooglePlayConnection.state==GPConnectionState.STATE_CONNECTED;
	}
	
	
	
	public void loadFriendList()
	{
		
		if(!GameModel.GetInstance().friendsLoaded){
		// Subscribing before the request keeps the result from being missed; OnFriendListLoaded
		// unsubscribes so it handles one result per request.
		GooglePlayManager.ActionFriendsListLoaded += OnFriendListLoaded;
		SA_Singleton<GooglePlayManager>.instance.LoadConnectedPlayers();
		}else{
			if(onFriendsLoad!=null){
					onFriendsLoad();
				}
		}
		
	}
	
	private void OnFriendListLoaded(GooglePlayResult result)
	{
		
		GooglePlayManager.ActionFriendsListLoaded -= OnFriendListLoaded;
		
		
		Debug.Log("Load Friends Result:  " + result.response.ToString() + " " + SA_Singleton<GooglePlayManager>.instance.players.Count);
		string friends=string.Empty;
		// Ids without a cached template are skipped; the local player's id is always appended
		// last, with no trailing separator.
		foreach(string friendId in SA_Singleton<GooglePlayManager>.instance.friendsList) {
			GooglePlayerTemplate template = SA_Singleton<GooglePlayManager>.instance.GetPlayerById(friendId);
			if(template != null) {
				Debug.Log("playerId: "          + template.playerId);
				Debug.Log("playerName: "        + template.name);
				friends+=template.playerId+"|";
			}
		}
		friends+=SA_Singleton<GooglePlayManager>.instance.player.playerId;
		
		load(friends);
	}
	
}
