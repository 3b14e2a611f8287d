/*
 * Keeps the player's scores in step with online leaderboards. On Android there is one Google Play
 * board per chapter, and on Game Center one board per chapter and level. The Android path sends a
 * score request for each chapter. A returned score list then goes to
 * SearchInLeaderboadAndSnycAndroid, which keeps the higher of the local and the server score. The
 * Game Center path requests each chapter/level board and handles each loaded score in
 * SyncPlayerScores, which copies a time into the save or reports it upward. Both paths rely on
 * maxChapter and maxLevel, cached in Start, and on the static instance set in Awake.
 */
using UnityEngine;
using System.Collections.Generic;

public class HighscoreController : MonoBehaviour 
{
    #region singleton
    /// <summary>
    /// Set by the first controller to run Awake; the static helpers ReportHighscoreAndroid and
    /// SyncAllLeaderboards call through it.
    /// </summary>
    public static HighscoreController instance = null;
    void Awake()
    {
        // A later controller keeps running, but it returns here before building the ID table, so
        // only the first instance fills googlePlayIDsDictionary.
        if (instance == null)
            instance = this;
        else
            return;
	CreateGooglePlayHighscoreList();
    }
    #endregion
	
    #region variables
    private LeaderBoardScoreData ScoreData;
    private int maxChapter;
    private int maxLevel;
    public static bool updateHighscorePanels = false;
    /// <summary>
    /// Maps chapter numbers 1–10 to Google Play leaderboard IDs; it stays null until the first
    /// Awake has run.
    /// </summary>
    private static Dictionary<int, string> googlePlayIDsDictionary;
    #endregion

    #region pre unity scripting
    /// <summary>
    /// Both bounds are zero until Start runs, so a sync started before then requests nothing and
    /// the "last board" check in OnLeaderBoarScoreLoaded cannot match.
    /// </summary>
    void Start()
    {
        maxChapter = CupTimeScript.GetHighestCHAPTER();
        maxLevel = CupTimeScript.GetHighestLEVEL();
    }
    #endregion

    #region android methods
    private void CreateGooglePlayHighscoreList()
	{
        // The local variable hides the static field of the same name; the static field is only
        // assigned once all ten entries are in place.
        Dictionary<int, string> googlePlayIDsDictionary = new Dictionary<int, string>();
        googlePlayIDsDictionary.Add(1, "GOOGLE_PLAY_LEADERBOARD_ID_1");
        googlePlayIDsDictionary.Add(2, "GOOGLE_PLAY_LEADERBOARD_ID_2");
        googlePlayIDsDictionary.Add(3, "GOOGLE_PLAY_LEADERBOARD_ID_3");
        googlePlayIDsDictionary.Add(4, "GOOGLE_PLAY_LEADERBOARD_ID_4");
        googlePlayIDsDictionary.Add(5, "GOOGLE_PLAY_LEADERBOARD_ID_5");
        googlePlayIDsDictionary.Add(6, "GOOGLE_PLAY_LEADERBOARD_ID_6");
        googlePlayIDsDictionary.Add(7, "GOOGLE_PLAY_LEADERBOARD_ID_7");
        googlePlayIDsDictionary.Add(8, "GOOGLE_PLAY_LEADERBOARD_ID_8");
        googlePlayIDsDictionary.Add(9, "GOOGLE_PLAY_LEADERBOARD_ID_9");
        googlePlayIDsDictionary.Add(10, "GOOGLE_PLAY_LEADERBOARD_ID_10");

        HighscoreController.googlePlayIDsDictionary = googlePlayIDsDictionary;
	}
	
	/// <summary>
	/// Returns the ID for chapters 1 to 10; any other number, including 0 or 11, gives
	/// string.Empty.
	/// </summary>
	public static string GetHighscoreID(int _chapter)
	{
        if (googlePlayIDsDictionary.ContainsKey(_chapter))
        {
                return googlePlayIDsDictionary[_chapter];
        }
        else
        {
            return string.Empty;
        }
	}

    /// <summary>
    /// Submit the chapter highscore to the Leaderboard
    /// </summary>
    public static void ReportHighscoreAndroid(int _chapterID)
    {
        ChapterScoreData chapterData = GameController.instance.GetChapterSet(_chapterID);
        
		// The chapter number itself, for example "3", is sent as the leaderboard name rather than
		// the ID from GetHighscoreID.
		instance.SendScoreToGP(_chapterID.ToString(), chapterData.score);
    }

    private void SendScoreToGP(string _chapter, int _score)
    {
        galrerel.SocialGamingManager.Instance.SendScore(_chapter, _score, "GooglePlay");
    }

    /// <summary>
    /// Search the name of the player in the Chapter high score and start the sync process
    /// </summary>
    public void SearchInLeaderboadAndSnycAndroid(List<galrerel.SocialGamingManager.ScoreEntry> scoreList, string leaderboardIdentifier)
    {
        // Stays true only if no entry in scoreList belongs to the active player, which includes an
        // empty list.
        bool showErrorMsg = true;		

        for (int i = 0; i < scoreList.Count; i++)
		{
            if (scoreList[i].Player.PlayerIdentifier == galrerel.SocialGamingManager.Instance.GetActivePlayer(null).PlayerIdentifier)
            {
                // leaderboardIdentifier must be a plain chapter number, the same form
                // SendScoreToGP and SyncLeaderboardAndroid use, or int.Parse throws.
                ChapterScoreData chapterData = 
					GameController.instance.GetChapterSet( int.Parse(leaderboardIdentifier) );

                // Sync data
                if (scoreList[i].Score > chapterData.score)
                {
                    // A server score of 1500 against a local 1200 sets the local score to 1500. At
                    // 1000 the local 1200 is sent back up instead, and equal scores change
                    // nothing.
                    chapterData.score = (int) scoreList[i].Score;
                }
                else if (scoreList[i].Score < chapterData.score)
                {
					SendScoreToGP(leaderboardIdentifier, chapterData.score);
                }

                // Save game after sync done
                if (int.Parse(leaderboardIdentifier) == maxChapter)
                {
					DebugTORDALOR.Log("Save Game !");
                    // The save is written only when the board for the highest chapter arrives, so
                    // the earlier chapters are expected to have updated chapterData in memory
                    // before that.
                    GameController.instance.WriteSaveGame();
                }
                showErrorMsg = false;
            }
		}
		
		if (showErrorMsg)
        DebugTORDALOR.Log("You don't have a score in Leaderboard: " + leaderboardIdentifier);
    }

    public static void ShowHighscore()
    {
        // Opens the Google Play leaderboard UI for global, all-time scores.
        galrerel.SocialGamingManager.Instance.ShowLeaderboard(null, galrerel.SocialGamingManager.LeaderboardContext.GLOBAL, galrerel.SocialGamingManager.LeaderboardTimescope.COMPLETE, "GooglePlay");
    }

    public static void SyncAllLeaderboards()
    {
        instance.SyncLeaderboardAndroid();
    }
    #endregion

    #region best score stuff
    private void SyncLeaderboardIOS()
    {
        // The save is written and updateHighscorePanels is raised right after the requests are
        // issued, not after their results arrive.
        GameController.instance.syncAvaillable = false;
        // check all scores
        for (int i = 1; i <= maxChapter; i++)
        {
            for (int j = 1; j <= maxLevel; j++)
            {
                loadLeaderboardPlayerScore(i, j);
            }
        }
        GameController.instance.WriteSaveGame();
        updateHighscorePanels = true;
    }

    private void SyncLeaderboardAndroid()
    {
		for (int i = 1; i <= GameController.instance.maxChapters; i++)
		{
			// Issues one request per chapter from 1 to maxChapters, named by the plain chapter
			// number.
			galrerel.SocialGamingManager.Instance.RequestScores(i.ToString(), galrerel.SocialGamingManager.LeaderboardContext.GLOBAL, galrerel.SocialGamingManager.LeaderboardTimescope.COMPLETE, true, "GooglePlay");
		}
    }

    /// <summary>
    /// requests the player's gamecenter score of the given chapter and level
    /// </summary>
    /// <param name="chapter">the chapter of the leaderboard</param>
    /// <param name="level">the level of the leaderboard</param>
    public void loadLeaderboardPlayerScore(int chapter, int level)
    {
        // Loads the all-time score from the friends collection for the board named by getLbID.
        GameCenterManager.getScore(getLbID(chapter, level), GCBoardTimeSpan.ALL_TIME, GCCollectionType.FRIENDS);
    }

    /// <summary>
    /// gamecenter leaderboard score loaded, leaderboard will be update be synced, if necessary
    /// </summary>
    /// <param name="e">leaderboard and player score</param>
    private void OnLeaderBoarScoreLoaded(CEvent e)
    {
        // Keeps the most recent loaded result in the ScoreData field; the id comparison below uses
        // that same object.
        ScoreData = e.data as LeaderBoardScoreData;
        SyncPlayerScores(ScoreData);

        // last chapter and last level loaded, scores are synced
        if (ScoreData.leaderBoardId == "tordalor_lvl_" + maxChapter + "_" + maxLevel)
        {
            DebugTORDALOR.Log("----------------------");
            // Reached only for the board of the highest chapter and level, for example
            // "tordalor_lvl_4_12" when maxChapter is 4 and maxLevel is 12.
            GameController.instance.UnlockAfterhighscoreSync(maxChapter);
            DebugTORDALOR.Log("----------------------");
        }
    }

    /// <summary>
    /// checks if an update is necessary
    /// </summary>
    /// <param name="_ScoreData">leaderboard and player score</param>
    private void SyncPlayerScores(LeaderBoardScoreData _ScoreData)
    {
        // "tordalor_lvl_2_7" splits into tordalor, lvl, 2 and 7, which gives level 7 and chapter
        // 2. Any ID whose last two parts are not numbers makes int.Parse throw.
        string[] ID_array = _ScoreData.leaderBoardId.Split('_');
        int level = int.Parse(ID_array[ID_array.Length - 1]);
        int chapter = int.Parse(ID_array[ID_array.Length - 2]);

        // Converts the local time to hundredths so it can be compared with the server value, for
        // example 12.34 seconds becomes 1234. A time of 0 means no local result.
        int time = Mathf.RoundToInt(GameController.instance.GetTime(chapter, level) * 100f);

        if (_ScoreData != null)
        {
            /// if local highscore equals 0 and worldhighscore is not 0, the local highscore needs to be set
            if (time == 0 && int.Parse(_ScoreData.leaderBoardScore) != 0)
            {
                // A server value of "1234" is stored as 12.34 seconds, together with the cups
                // GotCups works out from 1234.
                float serverTime = float.Parse(_ScoreData.leaderBoardScore) / 100f;
                GameController.instance.SaveLevel(chapter, level, GotCups(chapter, level, int.Parse(_ScoreData.leaderBoardScore)), serverTime);
            }
            /// else if local highscore is higher than world highscore, the world highscore needs to be set
            else if (time > int.Parse(_ScoreData.leaderBoardScore))
            {
                // The larger local time is reported in hundredths, the same unit the server value
                // uses.
                GameCenterManager.reportScore(time, getLbID(chapter, level));
            }
            /// else if local highscore is lower than world highscore, the local highscore needs to be set
            else if (time < int.Parse(_ScoreData.leaderBoardScore) && time > 0)
            {
                float serverTime = float.Parse(_ScoreData.leaderBoardScore) / 100f;
                GameController.instance.SetScoreTime(chapter, level, serverTime);
            }

        }
        else
        {
            if (time != 0)
            {
                string lbID = "tordalor_lvl_" + chapter + "_" + level;
                GameCenterManager.reportScore(Mathf.RoundToInt(GameController.instance.GetTime(chapter, level) * 100f), lbID);
            }
        }
    }

    private int GotCups(int _chapter, int _level, int _leaderBoardScore)
    {
        // Compares the score in hundredths against each cup time times 100. With cup1time 10,
        // cup2time 20 and cup3time 30, a score of 2500 is below 3000 but not below 2000, so it
        // gives 2. A score under 1000 gives 0.
        var cups = CupTimeScript.GetAllLevelTimes(_chapter, _level);

        if (_leaderBoardScore >= cups.cup3time * 100)
        {
            return 3;
        }
        else if (_leaderBoardScore < cups.cup3time * 100 && _leaderBoardScore >= cups.cup2time * 100)
        {
            return 2;
        }
        else if (_leaderBoardScore < cups.cup2time * 100 && _leaderBoardScore >= cups.cup1time * 100)
        {
            return 1;
        }
        return 0;
    }

    private string getLbID(int _chapter, int _level)
    {
        // getLbID(2, 7) gives "tordalor_lvl_2_7", the form SyncPlayerScores splits again.
        return "tordalor_lvl_" + _chapter + "_" + _level;
    }
    #endregion
}
