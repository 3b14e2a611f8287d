/*
 * Connects the game to the galrerel social gaming manager through a single module named GooglePlay
 * and passes its callbacks on. Init lets only the first caller set the instance, hands the
 * achievement and leaderboard keys to that module, adds this object as the manager's delegate and
 * starts the manager. LogIntoSocialGaming asks the manager to log in. The login, logout and
 * failure callbacks update the shared static flag and raise the static events, and a successful
 * login starts leaderboard and achievement sync. Received scores and achievements go to the
 * highscore and achievements controllers, and most other callbacks only write a log line.
 */
using UnityEngine;
using galrerel;

using System;
using System.Collections.Generic;

/// <summary>
/// Social gaming controller handles all social gaming functions and classes in the game.
/// </summary>
public class SocialGamingController : MonoBehaviour, galrerel.SocialGamingManager.Delegate {
    // Initialiser
    public static SocialGamingController instance = null;
    /// <summary>
    /// Shared static login state. OnLogin is the only place that sets it to true, and OnLogout is
    /// the only place that sets it back to false, so a failed login leaves it as it was.
    /// </summary>
    public static bool loggedIntoSocialGaming = false;

    public delegate void OnLoggedIntoGPGSEvent();
    /// <summary>
    /// Static events, so subscribers need no reference to the instance. Each one is raised only
    /// after a null check, because invoking an event with no subscribers throws a
    /// NullReferenceException.
    /// </summary>
    public static event OnLoggedIntoGPGSEvent OnLoggedIntoSocialGaming;
    public static event OnLoggedIntoGPGSEvent OnLoggedOutOfSocialGaming;
    public static event OnLoggedIntoGPGSEvent OnFailedToLogIntoSocialGaming;

    /// <summary>
    /// Inits the social gaming controller.
    /// </summary>
    public void Init() {
        // Only the first object to call Init becomes the instance and sets up the manager. Any
        // later call, even a repeat on the same object, returns before InitSocialGaming, so this
        // class never sets up the manager twice.
        if (instance == null) {
            instance = this;
        } else {
            return;
        }

        InitSocialGaming();
    }

    /// <summary>
    /// Inits the social gaming manager and all achievement and leaderboard identifiers
    /// that are used.
    /// </summary>
    private void InitSocialGaming() {
        // Creates the module under the name GooglePlay. Every SetBackendData call below, and
        // moduleIdGpgs, must use this same name to reach it.
        SocialGamingManager.Instance.CreateModule("GooglePlay", "googleplay", Platform.ALL);
        // Each call stores one key and value on the module. The achievement keys share the
        // googleplay.map.achievement prefix, and removing a line drops that entry from what the
        // module is given.
        SocialGamingManager.Instance.SetBackendData("GooglePlay", "googleplay.map.achievement.ownrules", "GPGS_ACHIEVEMENT_OWNRULES");
        SocialGamingManager.Instance.SetBackendData("GooglePlay", "googleplay.map.achievement.fightbullies", "GPGS_ACHIEVEMENT_FIGHTBULLIES");
        SocialGamingManager.Instance.SetBackendData("GooglePlay", "googleplay.map.achievement.mindthegap", "GPGS_ACHIEVEMENT_MINDTHEGAP");
        SocialGamingManager.Instance.SetBackendData("GooglePlay", "googleplay.map.achievement.newcomer", "GPGS_ACHIEVEMENT_NEWCOMER");
        SocialGamingManager.Instance.SetBackendData("GooglePlay", "googleplay.map.achievement.hobbykicker", "GPGS_ACHIEVEMENT_HOBBYKICKER");
        SocialGamingManager.Instance.SetBackendData("GooglePlay", "googleplay.map.achievement.amateurfootballer", "GPGS_ACHIEVEMENT_AMATEURFOOTBALLER");
        SocialGamingManager.Instance.SetBackendData("GooglePlay", "googleplay.map.achievement.prosoccerplayer", "GPGS_ACHIEVEMENT_PROSOCCERPLAYER");
        SocialGamingManager.Instance.SetBackendData("GooglePlay", "googleplay.map.achievement.soccermaster", "GPGS_ACHIEVEMENT_SOCCERMASTER");
        SocialGamingManager.Instance.SetBackendData("GooglePlay", "googleplay.map.achievement.soccerchampion", "GPGS_ACHIEVEMENT_SOCCERCHAMPION");
        SocialGamingManager.Instance.SetBackendData("GooglePlay", "googleplay.map.achievement.soccercelebrity", "GPGS_ACHIEVEMENT_SOCCERCELEBRITY");
        SocialGamingManager.Instance.SetBackendData("GooglePlay", "googleplay.map.achievement.socceridol", "GPGS_ACHIEVEMENT_SOCCERIDOL");
        SocialGamingManager.Instance.SetBackendData("GooglePlay", "googleplay.map.achievement.soccerking", "GPGS_ACHIEVEMENT_SOCCERKING");
        SocialGamingManager.Instance.SetBackendData("GooglePlay", "googleplay.map.achievement.soccergod", "GPGS_ACHIEVEMENT_SOCCERGOD");
        SocialGamingManager.Instance.SetBackendData("GooglePlay", "googleplay.map.achievement.luckystrike", "GPGS_ACHIEVEMENT_LUCKYSTRIKE");
        SocialGamingManager.Instance.SetBackendData("GooglePlay", "googleplay.map.achievement.99problems", "GPGS_ACHIEVEMENT_99PROBLEMS");
        SocialGamingManager.Instance.SetBackendData("GooglePlay", "googleplay.map.achievement.topscorer", "GPGS_ACHIEVEMENT_TOPSCORER");
        SocialGamingManager.Instance.SetBackendData("GooglePlay", "googleplay.map.achievement.neat", "GPGS_ACHIEVEMENT_NEAT");
        SocialGamingManager.Instance.SetBackendData("GooglePlay", "googleplay.map.achievement.nice", "GPGS_ACHIEVEMENT_NICE");
        SocialGamingManager.Instance.SetBackendData("GooglePlay", "googleplay.map.achievement.great", "GPGS_ACHIEVEMENT_GREAT");
        SocialGamingManager.Instance.SetBackendData("GooglePlay", "googleplay.map.achievement.awesome", "GPGS_ACHIEVEMENT_AWESOME");
        SocialGamingManager.Instance.SetBackendData("GooglePlay", "googleplay.map.achievement.super", "GPGS_ACHIEVEMENT_SUPER");
        SocialGamingManager.Instance.SetBackendData("GooglePlay", "googleplay.map.achievement.wow", "GPGS_ACHIEVEMENT_WOW");
        SocialGamingManager.Instance.SetBackendData("GooglePlay", "googleplay.map.achievement.impressive", "GPGS_ACHIEVEMENT_IMPRESSIVE");
        SocialGamingManager.Instance.SetBackendData("GooglePlay", "googleplay.map.achievement.sensational", "GPGS_ACHIEVEMENT_SENSATIONAL");
        SocialGamingManager.Instance.SetBackendData("GooglePlay", "googleplay.map.achievement.heroic", "GPGS_ACHIEVEMENT_HEROIC");
        SocialGamingManager.Instance.SetBackendData("GooglePlay", "googleplay.map.achievement.epic", "GPGS_ACHIEVEMENT_EPIC");
        SocialGamingManager.Instance.SetBackendData("GooglePlay", "googleplay.map.achievement.worldchampion", "GPGS_ACHIEVEMENT_WORLDCHAMPION");
        SocialGamingManager.Instance.SetBackendData("GooglePlay", "googleplay.map.achievement.universechampion", "GPGS_ACHIEVEMENT_UNIVERSECHAMPION");
        // Ten leaderboard keys, numbered 1 to 10, follow the same key and value pattern as the
        // achievements.
        SocialGamingManager.Instance.SetBackendData("GooglePlay", "googleplay.map.leaderboard.1", "GPGS_LEADERBOARD_1");
        SocialGamingManager.Instance.SetBackendData("GooglePlay", "googleplay.map.leaderboard.2", "GPGS_LEADERBOARD_2");
        SocialGamingManager.Instance.SetBackendData("GooglePlay", "googleplay.map.leaderboard.3", "GPGS_LEADERBOARD_3");
        SocialGamingManager.Instance.SetBackendData("GooglePlay", "googleplay.map.leaderboard.4", "GPGS_LEADERBOARD_4");
        SocialGamingManager.Instance.SetBackendData("GooglePlay", "googleplay.map.leaderboard.5", "GPGS_LEADERBOARD_5");
        SocialGamingManager.Instance.SetBackendData("GooglePlay", "googleplay.map.leaderboard.6", "GPGS_LEADERBOARD_6");
        SocialGamingManager.Instance.SetBackendData("GooglePlay", "googleplay.map.leaderboard.7", "GPGS_LEADERBOARD_7");
        SocialGamingManager.Instance.SetBackendData("GooglePlay", "googleplay.map.leaderboard.8", "GPGS_LEADERBOARD_8");
        SocialGamingManager.Instance.SetBackendData("GooglePlay", "googleplay.map.leaderboard.9", "GPGS_LEADERBOARD_9");
        SocialGamingManager.Instance.SetBackendData("GooglePlay", "googleplay.map.leaderboard.10", "GPGS_LEADERBOARD_10");
        // Passes the string false for the module's debug logging key.
        SocialGamingManager.Instance.SetBackendData("GooglePlay", "googleplay.debug.enable.logs", "false");
        // The delegate is added before Init is called on the manager, so this object is already
        // registered when the manager's initialisation begins.
        SocialGamingManager.Instance.AddDelegate(this);
        SocialGamingManager.Instance.Init();
    }

    /// <summary>
    /// Must stay equal to the module name used in InitSocialGaming, because Login is given this
    /// string as the module identifier.
    /// </summary>
    private const string moduleIdGpgs = "GooglePlay";

    void Update() {

    }

    /// <summary>
    /// Logs into the social gaming.
    /// </summary>
    public static void LogIntoSocialGaming() {
        // Calls the manager directly without checking the instance. The module it names exists
        // only after InitSocialGaming has run.
        DebugTORDALOR.Log("Requested gpgs login");
        SocialGamingManager.Instance.Login(moduleIdGpgs);
    }

    /// <summary>
    /// Calls Logged into social gaming event.
    /// </summary>
    /// <param name="moduleIdentifier">Module identifier.</param>
    /// <param name="player">Player.</param>
    public void OnLogin(string moduleIdentifier, galrerel.SocialGamingManager.PlayerProfile player) {
        // The flag is set before the event is raised, so handlers already see the logged-in state.
        // The sync calls run only after every subscriber has returned.
        loggedIntoSocialGaming = true;
        if (OnLoggedIntoSocialGaming != null) {
            OnLoggedIntoSocialGaming();
        }

        // load leaderboards after login
        DebugTORDALOR.Log("Login in and syncronisation start.");
        // Leaderboards are synced before achievements, and both are static calls on other
        // controllers.
        HighscoreController.SyncAllLeaderboards();
        AchievementsController.SyncOnlineAchievementsWithLocal();
    }

    /// <summary>
    /// Raises only the failure event and leaves loggedIntoSocialGaming untouched.
    /// </summary>
    public void OnLoginFailed(string moduleIdentifier) {
        if (OnFailedToLogIntoSocialGaming != null) {
            OnFailedToLogIntoSocialGaming();
        }
    }

    public void OnLogout(string moduleIdentifier) {
        loggedIntoSocialGaming = false;
        if (OnLoggedOutOfSocialGaming != null) {
            OnLoggedOutOfSocialGaming();
        }
    }

    /// <summary>
    /// Score submission results are only logged. Nothing is retried or changed locally, whether the
    /// submission succeeded or failed.
    /// </summary>
    public void OnScoreSubmitted(string moduleIdentifier, string leaderboardIdentifier, long score) {
        DebugTORDALOR.Log("GPGS: OnScoreSubmitted");
    }

    public void OnFailedToSubmitScore(string moduleIdentifier, string leaderboardIdentifier, long score) {
        DebugTORDALOR.Log("GPGS: OnFailedToSubmitScore");
    }

    /// <summary>
    /// Loads the leaderboard values and makes a comparsion between the online values and
    /// the offline ones in the current highscore controller.
    /// </summary>
    /// <param name="moduleIdentifier">Module identifier.</param>
    /// <param name="leaderboardIdentifier">Leaderboard identifier.</param>
    /// <param name="scoreList">Score list with the entries from the server.</param>
    public void OnScoresReceived(string moduleIdentifier, string leaderboardIdentifier, List<galrerel.SocialGamingManager.ScoreEntry> scoreList) {
        // A null list is only logged. Any other list, even an empty one, goes to the highscore
        // controller together with the identifier of the leaderboard it came from.
        if (scoreList != null) {
            HighscoreController.instance.SearchInLeaderboadAndSnycAndroid(scoreList, leaderboardIdentifier);
        } else {
            DebugTORDALOR.Log("GPGS: OnScoresReceived");
        }
    }

    public void OnFailedToReceiveScores(string moduleIdentifier, string leaderboardIdentifier) {
        DebugTORDALOR.Log("GPGS: OnFailedToReceiveScores");
    }

    /// <summary>
    /// Syncs the achievements received from the server
    /// and the local values from the current client.
    /// </summary>
    /// <param name="moduleIdentifier">Module identifier.</param>
    /// <param name="achievementList">Achievement list.</param>
    public void OnAchievementsReceived(string moduleIdentifier, List<galrerel.SocialGamingManager.Achievement> achievementList) {
        // Only a non-empty list is passed to the achievements controller; an empty list is only
        // logged.
        if (achievementList.Count > 0) {
            AchievementsController.instance.SyncAndroidAchievments(achievementList);   
        } else {
            DebugTORDALOR.Log("GPGS: OnAchievementsReceived");
        }
    }

    /// <summary>
    /// A failure to fetch achievements, and the unlock and submit callbacks below, only write a log
    /// line.
    /// </summary>
    public void OnFailedToReceiveAchievements(string moduleIdentifier) {
        DebugTORDALOR.Log("GPGS: OnFailedToReceiveAchievements");
    }

    public void OnAchievementUnlocked(string moduleIdentifier, string achievementIdentifier) {
        DebugTORDALOR.Log("GPGS: OnAchievementUnlocked");
    }

    public void OnAchievementSubmitted(string moduleIdentifier, string achievementIdentifier) {
        DebugTORDALOR.Log("GPGS: OnAchievementSubmitted");
    }

    public void OnFailedToSubmitAchievement(string moduleIdentifier, string achievementIdentifier) {
        DebugTORDALOR.Log("GPGS: OnFailedToSubmitAchievement");
    }

    /// <summary>
    /// From here to the end, the quest and UI callbacks only log. None of them changes state or
    /// raises an event.
    /// </summary>
    public void OnQuestsLoaded(string moduleIdentifier, List<galrerel.SocialGamingManager.Quest> questList) {
        DebugTORDALOR.Log("GPGS: OnQuestsLoaded");
    }

    public void OnFailedToLoadQuests(string moduleIdentifier) {
        DebugTORDALOR.Log("GPGS: OnFailedToLoadQuests");
    }

    public void OnQuestAccepted(string moduleIdentifier, galrerel.SocialGamingManager.Quest quest) {
        DebugTORDALOR.Log("GPGS: OnQuestAccepted");
    }

    public void OnFailedToAcceptQuest(string moduleIdentifier, string questIdentifier) {
        DebugTORDALOR.Log("GPGS: OnFailedToAcceptQuest");
    }

    public void OnQuestCompleted(string moduleIdentifier, galrerel.SocialGamingManager.Quest quest) {
        DebugTORDALOR.Log("GPGS: OnQuestCompleted");
    }

    public void OnQuestClaimed(string moduleIdentifier, galrerel.SocialGamingManager.Quest quest) {
        DebugTORDALOR.Log("GPGS: OnQuestClaimed");
    }

    public void OnFailedToClaimQuest(string moduleIdentifier, string questIdentifier) {
        DebugTORDALOR.Log("GPGS: OnFailedToClaimQuest");
    }

    public void OnSocialGamingUIClosed(string moduleIdentifier) {
        DebugTORDALOR.Log("GPGS: OnSocialGamingUIClosed");
    }
}
