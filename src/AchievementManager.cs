/*
 * Turns gameplay events into Google Play Games achievement unlocks and leaderboard scores through
 * the GooglePlayManager and GooglePlayConnection singletons. Progress counters live in
 * PlayerPrefs, keyed by the achievement id itself. Every threshold method ends in complete. When
 * connected, complete unlocks at once; otherwise it queues the id in a comma-separated PlayerPrefs
 * string. completeOffline replays that queue, and OnAchievementUpdated removes an id from it once
 * the service reports success. The open methods either show the native screen at once or connect
 * first and show it from the connection callback.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Reflection;
using System;


public class AchievementManager {

    /// <summary>
    /// Each new instance adds its own handler to the static ActionAchievementUpdated event, so the
    /// event keeps the instance reachable and the queue cleanup runs once per instance created.
    /// </summary>
    public AchievementManager()
    {
		GooglePlayManager.ActionAchievementUpdated += OnAchievementUpdated;
    }

    /// <summary>
    /// Only a successful result changes the queue. The stored string is split on ',', every entry
    /// equal to the reported id is removed, and the rest is joined again. For example ",A,B" with A
    /// succeeding becomes ",B", because the leading empty entry survives. A failed result leaves
    /// the id queued for the next completeOffline.
    /// </summary>
    private void OnAchievementUpdated(GP_GamesResult result)
    {
        string r = result.response.ToString();
		string aid = result.achievementId;
		if (result.IsSucceeded) {
			// "," [0] is the char ',', so this uses the Split(params char[]) overload.
			List<string> ids = new List<string>(PlayerPrefs.GetString(OFFLINE_ACHIVEMENTS, string.Empty).Split("," [0]));
			ids.RemoveAll(id => id == aid);
			PlayerPrefs.SetString(OFFLINE_ACHIVEMENTS, string.Join(",", ids.ToArray()));
		}
    }

    public const string achievementKnightlyAccolade = "ACHIEVEMENT_ID_KNIGHTLY_ACCOLADE";
    public const string achievementWarlock = "ACHIEVEMENT_ID_WARLOCK";
    public const string achievementDaggersDrawn = "ACHIEVEMENT_ID_DAGGERS_DRAWN";
    public const string achievementTopScorer = "ACHIEVEMENT_ID_TOP_SCORER";
    public const string achievementHighscoreHunter = "ACHIEVEMENT_ID_HIGHSCORE_HUNTER";
    public const string achievementStandingOvations = "ACHIEVEMENT_ID_STANDING_OVATIONS";
    public const string achievementTreasureHunter = "ACHIEVEMENT_ID_TREASURE_HUNTER";
    public const string achievementFashionVictim = "ACHIEVEMENT_ID_FASHION_VICTIM";
    public const string achievementProfessional = "ACHIEVEMENT_ID_PROFESSIONAL";
    public const string achievementMonsterHunter = "ACHIEVEMENT_ID_MONSTER_HUNTER";
    public const string achievementRoyalKnight = "ACHIEVEMENT_ID_ROYAL_KNIGHT";
    public const string achievementGrandMage = "ACHIEVEMENT_ID_GRAND_MAGE";
    public const string achievementMasterThief = "ACHIEVEMENT_ID_MASTER_THIEF";
    public const string achievementDragonSlayer = "ACHIEVEMENT_ID_DRAGON_SLAYER";
    public const string achievementRip = "ACHIEVEMENT_ID_RIP";
    public const string achievementMonsterTamer = "ACHIEVEMENT_ID_MONSTER_TAMER";
    public const string achievementUnbreakable = "ACHIEVEMENT_ID_UNBREAKABLE";
    public const string achievementComboMaster = "ACHIEVEMENT_ID_COMBO_MASTER";
    public const string achievementRockefeller = "ACHIEVEMENT_ID_ROCKEFELLER";
    public const string achievementWalkIntoTheLight = "ACHIEVEMENT_ID_WALK_INTO_THE_LIGHT";
    public const string achievementVip = "ACHIEVEMENT_ID_VIP";
    public const string achievementFastFoodJunkie = "ACHIEVEMENT_ID_FAST_FOOD_JUNKIE";
    public const string achievementStubborn = "ACHIEVEMENT_ID_STUBBORN";
    public const string achievementTakeAim = "ACHIEVEMENT_ID_TAKE_AIM";
    public const string achievementJockey = "ACHIEVEMENT_ID_JOCKEY";
    public const string achievementShinobi = "ACHIEVEMENT_ID_SHINOBI";
    public const string achievementBullsEye = "ACHIEVEMENT_ID_BULLS_EYE";
    public const string achievementRodeoMaster = "ACHIEVEMENT_ID_RODEO_MASTER";
    public const string achievementSilentPredator = "ACHIEVEMENT_ID_SILENT_PREDATOR";
    public const string achievementJukebox = "ACHIEVEMENT_ID_JUKEBOX";

    //LEADERBOARDS

    public const string leaderboard_highscore_knight = "LEADERBOARD_ID_HIGHSCORE_KNIGHT";
    public const string leaderboard_highscore_wizard = "LEADERBOARD_ID_HIGHSCORE_WIZARD";
    public const string leaderboard_highscore_knave = "LEADERBOARD_ID_HIGHSCORE_KNAVE";
    public const string leaderboard_best_time_in_boss_rush = "LEADERBOARD_ID_BEST_TIME_IN_BOSS_RUSH";
    public const string leaderboard_highscore_archer = "LEADERBOARD_ID_HIGHSCORE_ARCHER";
    public const string leaderboard_highscore_tamer = "LEADERBOARD_ID_HIGHSCORE_TAMER";
    public const string leaderboard_highscore_ninja = "LEADERBOARD_ID_HIGHSCORE_NINJA";
    public const string leaderboard_highscore_all = "LEADERBOARD_ID_HIGHSCORE_ALL";

    /// <summary>
    /// PlayerPrefs key of the offline queue, which complete grows by appending "," plus the id.
    /// </summary>
    private const string OFFLINE_ACHIVEMENTS = "offline_achivements";

    private static Dictionary<string, int> achieved;
    private static Dictionary<string, int> unachieved;

    /// <summary>
    /// Converts frames to milliseconds at a fixed 60 frames per second, with integer truncation: 90
    /// frames gives 1500 and 1 frame gives 16. While disconnected nothing is sent or queued.
    /// </summary>
    public void sendTime(int frames)
    {
        if (connected())
        {
            int millis = frames * 1000 / 60;
            SA_Singleton<GooglePlayManager>.instance.SubmitScoreById(leaderboard_best_time_in_boss_rush, millis);
        }
    }

    /// <summary>
    /// Each score goes to the all-characters board and then to the board of Game.player. A player
    /// string outside the six cases leaves id as string.Empty, and that value is still passed to
    /// SubmitScoreById. Scores reported while offline are not queued.
    /// </summary>
    public void sendScore(int score)
    {

        if (connected())
        {
            SA_Singleton<GooglePlayManager>.instance.SubmitScoreById(leaderboard_highscore_all, score);

            string id = string.Empty;
            switch (Game.player)
            {
                case "knight": id = leaderboard_highscore_knight; break;
                case "wizard": id = leaderboard_highscore_wizard; break;
                case "archer": id = leaderboard_highscore_archer; break;
                case "tamer": id = leaderboard_highscore_tamer; break;
                case "ninja": id = leaderboard_highscore_ninja; break;
                case "knave": id = leaderboard_highscore_knave; break;
            }

            SA_Singleton<GooglePlayManager>.instance.SubmitScoreById(id, score);
        }

    }

    /// <summary>
    /// Reflects over public members whose names contain "achie" and reads each one as a field. Any
    /// public member matching that text must therefore be a field, or GetField returns null here.
    /// </summary>
    private void debuglog(string id, string message, int count)
    {

        foreach (MemberInfo m in this.GetType().GetMembers())
        {
            string mname = m.Name;
            if (mname.IndexOf("achie") > -1
                && (string)this.GetType().GetField(mname).GetValue(this) == id)
            {
                string m2 = message + ":\n" + mname.Replace("achievement", " ");
                if (count > -1) {
                    m2 += "\n count " + count;
                }
            }
        }
    }

    /// <summary>
    /// Calls complete for each queued id. Splitting ",A,B" yields an empty first entry, which the
    /// check skips. The queue is not cleared here; ids leave it only through OnAchievementUpdated
    /// on success.
    /// </summary>
    public void completeOffline()
    {
        string offlineIds = PlayerPrefs.GetString(OFFLINE_ACHIVEMENTS, string.Empty);
        string[] ids = offlineIds.Split("," [0]);
        for (int i = 0; i < ids.Length; i++)
        {
            if (ids[i]!=string.Empty)
                complete(ids[i]);
        }
    }

    /// <summary>
    /// While disconnected, the id is appended and saved at once so it outlives the session. An id
    /// queued several times is cleared in one go, because OnAchievementUpdated removes every copy.
    /// </summary>
    public void complete(string id)
    {

        debuglog(id, "Unlock ", -1);
        if (!connected())
        {

            //save in player prefs
			string offlineIds = PlayerPrefs.GetString(OFFLINE_ACHIVEMENTS, string.Empty);
            offlineIds += "," + id;
            PlayerPrefs.SetString(OFFLINE_ACHIVEMENTS, offlineIds);
            PlayerPrefs.Save();
        }
        
        if (connected()) {
            SA_Singleton<GooglePlayManager>.instance.UnlockAchievementById(id);
        }
    }

    /// <summary>
    /// Character numbers 1 to 7 map to their unlock achievements; any other number does nothing.
    /// </summary>
    public void unlockChar(int id)
    {
        switch (id)
        {
            case 1:
                complete(achievementWarlock);
                break;
            case 2:
                complete(achievementDaggersDrawn);
                break;
            case 3:
                complete(achievementTakeAim);
                break;
            case 4:
                complete(achievementJockey);
                break;
            case 5:
                complete(achievementShinobi);
                break;
            case 6:
                complete(achievementProfessional);
                break;
            case 7:
                complete(achievementMonsterHunter);
                break;
        }
    }

    /// <summary>
    /// Counts tailor-shop items with an id above 3 that are sold. Because the test runs inside the
    /// loop, every buySkin call completes Fashion Victim once seven such items are sold, not only
    /// the purchase that reaches seven.
    /// </summary>
    public void buySkin()
    {
        //7 stuff
        int sold = 0;
        foreach (Item it in GameModel.GetInstance().tavern.getList(ShopView.SHOP_TAYLOR.ToString()))
        {
            if (it.id > 3 && it.sold)
            {
                sold++;
                if (sold == 7)
                {
                    complete(achievementFashionVictim);
                }
            }
        }
    }

    /// <summary>
    /// Grants a class achievement once that character has no open quests left. "boss" and "global"
    /// are excluded, and other names without a case do nothing.
    /// </summary>
    public void completeQuest(string player)
    {
        if (player != "boss" && player!="global")
        {
            int openQ = GameModel.GetInstance().quest.getOpenQuestCount(player);
            Debug.Log(player + " " + openQ);
            if (openQ == 0)
            {
                switch (player)
                {
                    case "knight":
                        complete(achievementRoyalKnight);
                        break;
                    case "knave":
                        complete(achievementMasterThief);
                        break;
                    case "wizard":
                        complete(achievementGrandMage);
                        break;
                    case "archer":
                        complete(achievementBullsEye);
                        break;
                    case "tamer":
                        complete(achievementRodeoMaster);
                        break;
                    case "ninja":
                        complete(achievementSilentPredator);
                        break;
                }
            }
        }
    }

    /// <summary>
    /// The exact test against 100 fires only on the 100th chest, so later chests do not resend the
    /// unlock. die and eatMeat follow the same pattern.
    /// </summary>
    public void openChest()
    {
        int opened = PlayerPrefs.GetInt(achievementTreasureHunter, 0);
        opened++;
        PlayerPrefs.SetInt(achievementTreasureHunter, opened);
        debuglog(achievementTreasureHunter, "Achievement ", opened);
        if (opened == 100)
        {
            complete(achievementTreasureHunter);
        }
    }

    public void die()
    {
        int cnt = PlayerPrefs.GetInt(achievementStubborn, 0);
        cnt++;
        PlayerPrefs.SetInt(achievementStubborn, cnt);
        debuglog(achievementStubborn, "Achievement ", cnt);
        if (cnt == 100)
        {
            complete(achievementStubborn);
        }
    }

    public void eatMeat()
    {
        int sum = PlayerPrefs.GetInt(achievementFastFoodJunkie, 0);
        sum++;
        PlayerPrefs.SetInt(achievementFastFoodJunkie, sum);
        debuglog(achievementFastFoodJunkie, "Achievement ", sum);
        if (sum == 100)
        {
            complete(achievementFastFoodJunkie);
        }
    }

    /// <summary>
    /// Unlocks only on the call that crosses 10000. A stored 9800 plus 300 gives 10100 from a
    /// previous total below the line, so it fires. A later 50 gives 10150 from 10100, so it does
    /// not.
    /// </summary>
    public void spentGold(int amount)
    {
        int sum = PlayerPrefs.GetInt(achievementRockefeller, 0);
        sum += amount;
        PlayerPrefs.SetInt(achievementRockefeller, sum);
        debuglog(achievementRockefeller, "Achievement ", sum);
        if (sum >= 10000 && sum - amount < 10000)
        {
            complete(achievementRockefeller);
        }
    }


    /// <summary>
    /// Called with null by the game, and also subscribed as the connection handler, which passes a
    /// non-null result. When not connected, it subscribes itself and connects, and the answer comes
    /// back through the else branch.
    /// </summary>
    public void openAchievements(GooglePlayConnectionResult result)
    {
        if (result == null)
        {
            // user already signed in
            if (connected())
            {
                SA_Singleton<GooglePlayManager>.instance.ShowAchievementsUI();
            }
            else
            {
                // user is not signed in , so lets register ActionConnectionResultReceived event
                GooglePlayConnection.ActionConnectionResultReceived += openAchievements;
                SA_Singleton<GooglePlayConnection>.instance.connect();
            }

        }
        else
        {
            // since our connection listener is generic, we should remove this call back:
            GooglePlayConnection.ActionConnectionResultReceived -= openAchievements;

            // The handler has already removed itself, so later connection results cannot reopen
            // the screen. A failed connection shows nothing. On success, a ServerManager in the
            // scene, if there is one, reloads its friend list first.
            if (result.IsSuccess)
            {
                // we are signed in now, lets open AchievementsUI
                ServerManager sm = GameObject.FindObjectOfType<ServerManager>();
                if (sm != null)
                {
                    sm.loadFriendList();
                }

                SA_Singleton<GooglePlayManager>.instance.ShowAchievementsUI();
            }
        }
    }

    /// <summary>
    /// Same connect-then-show flow as openAchievements, ending in the leaderboards screen.
    /// </summary>
    public void openLeaderboard(GooglePlayConnectionResult result)
    {
        if (result == null)
        {
            // user already signed in
            if (connected())
            {
                SA_Singleton<GooglePlayManager>.instance.ShowLeaderBoardsUI();
            }
            else
            {
                // user is not signed in , so lets register ActionConnectionResultReceived event
                GooglePlayConnection.ActionConnectionResultReceived += openLeaderboard;
                SA_Singleton<GooglePlayConnection>.instance.connect();
            }

        }
        else
        {
            // since our connection listener is generic, we should remove this call back:
            GooglePlayConnection.ActionConnectionResultReceived -= openLeaderboard;

            if (result.IsSuccess)
            {
                // we are signed in now, lets open LeaderBoardsUI
                ServerManager sm = GameObject.FindObjectOfType<ServerManager>();
                if (sm != null)
                {
                    sm.loadFriendList();
                }

                SA_Singleton<GooglePlayManager>.instance.ShowLeaderBoardsUI();
            }
        }
    }

    /// <summary>
    /// Any state other than STATE_CONNECTED counts as offline, including a connection still in
    /// progress.
    /// </summary>
    private bool connected()
    {
        return GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED;
    }
}
