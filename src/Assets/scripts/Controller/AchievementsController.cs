/*
 * Keeps the player's achievement progress in the save-game list held by GameController, advances
 * it from gameplay, and reports it to the online service through galrerel.SocialGamingManager.
 * Awake sets up the single instance, starts Social authentication, activates the Play Games
 * platform, fills the Google Play ID map and takes GameController.instance.AchievementData, so
 * every later method needs Awake to have run first. Gameplay calls the UpdateLocal methods, which
 * note each changed ID in editedAchievements; UpdateWithOnlineAchievements later re-uploads those
 * and saves. Online results come back through SyncAndroidAchievments, which merges them by keeping
 * the higher progress and then writes the save.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using System.Collections.Generic;
using System;

public class AchievementsController : MonoBehaviour
{
	#region AWAKE
	/// <summary>
	/// Set by the first Awake; the static methods below all reach the data through it, so they need
	/// an instance to have woken first.
	/// </summary>
	public static AchievementsController instance = null;

	/// <summary>
	/// Holds the same list object as GameController.instance.AchievementData, so progress changes
	/// made here land in the save data in place, before any write.
	/// </summary>
	private List<AchievementSaveData> achievementsInSaveGame;
	private AchievementSaveData achievementForLocalDisplay;
	public static bool updateAchievementPanels;

	/// <summary>
	/// Linear search by ID that returns the first match, or null when no entry has that ID, so
	/// callers must handle a missing name.
	/// </summary>
	public AchievementSaveData GetAchievement (string _achievementName)
	{
		for (int i = 0; i < achievementsInSaveGame.Count; i++)
		{
			if(achievementsInSaveGame[i].ID == _achievementName)
			{
				return achievementsInSaveGame[i];
			}
		}
		return null;
	}

	void Awake ()
	{
		// Only the first instance runs the setup below; any later one returns at once and stays
		// passive.
		if (instance == null) {
			instance = this;
		} 
		else {
			return;
		} 

		// Authentication finishes through the ProcessAuthentication callback, which asks Social to
		// load achievements only on success.
		Social.localUser.Authenticate (ProcessAuthentication);

		PlayGamesPlatform.Activate ();

		// The ID map must exist before GetAchievementIDANDRIOD or ANDRIODGetAchievementName run.
		CreateGooglePlayAchievmentList ();

		// Convenience
		achievementsInSaveGame = GameController.instance.AchievementData;
	}

	void Start ()
	{
	}

	public static void ShowAchievements()
	{
		// Opens the achievement UI by passing the platform string "GooglePlay" to
		// SocialGamingManager.
		galrerel.SocialGamingManager.Instance.ShowAchievements("GooglePlay");
	}
		
	public static void SaveAchievementsToSaveGame()
	{
		// Hands the same list reference back to GameController, then asks it to write the whole
		// save game.
		GameController.instance.AchievementData = instance.achievementsInSaveGame;
		GameController.instance.WriteSaveGame();
	}

	#endregion

	#region LOCAL ACHIEVMENT HANDLING

	/// <summary>
	/// IDs changed since the last UpdateWithOnlineAchievements; the Contains check before each Add
	/// keeps every ID in it at most once.
	/// </summary>
	private List<string> editedAchievements = new List<string>();

	/// <summary>
	/// Adds _progressData to the named achievement only while it is below its goal. Once it reaches
	/// the goal it is clamped, uploaded, shown on the HUD if one exists, and saved through
	/// GameController. Example: goal 10, progress 8, add 5 gives 13, which is clamped to 10 and
	/// reported as completed. Finished achievements are left untouched, and an unknown name changes
	/// nothing.
	/// </summary>
	public void UpdateLocalAchievementProgress (string _achievementName, float _progressData)
	{
		// A NullReferenceException anywhere in the loop, such as one raised before Awake filled
		// the list, is logged instead of being passed to the caller.
		try 
		{
			for (int i = 0; i < achievementsInSaveGame.Count; i++)
			{
				var targettedAchievement = achievementsInSaveGame[i];

				if (targettedAchievement.ID == _achievementName) {
					if(targettedAchievement.Progress < targettedAchievement.Goal)
					{
						targettedAchievement.Progress += _progressData;

						if(!editedAchievements.Contains (_achievementName))
						{
							editedAchievements.Add (_achievementName);
						}

						if(targettedAchievement.Progress >= targettedAchievement.Goal)
						{
							// Clamping keeps Progress equal to Goal, so every later Progress <
							// Goal check skips this entry.
							targettedAchievement.Progress = targettedAchievement.Goal;
							AddAchievmentProgress(targettedAchievement.ID, targettedAchievement.Progress, targettedAchievement.Goal);

							if(HUDAchievementDisplay.instance != null)
							{
								HUDAchievementDisplay.instance.DisplayAchievement(targettedAchievement);
							}

							GameController.SaveAchievementProgress(targettedAchievement.ID, targettedAchievement.Progress);
						}
					}
					// The first entry with a matching ID ends the search, whether or not it was
					// changed.
					return;
				}
			}
		}
		catch (System.NullReferenceException ex)
		{
			Debug.LogError ("NullReference in Achievmentscontroller");
			Debug.LogException (ex);
		}

	}

	/// <summary>
	/// Follows the same flow as UpdateLocalAchievementProgress, but replaces Progress with
	/// _directProgress, so the value can also go down while the goal is unreached. Example: goal
	/// 300, progress 120, direct value 90 leaves progress at 90.
	/// </summary>
	public void UpdateLocalAchievementProgressDirect(string _achievementName, float _directProgress)
	{
		try 
		{
			for (int i = 0; i < achievementsInSaveGame.Count; i++)
			{
				var targettedAchievement = achievementsInSaveGame[i];
				
				if (targettedAchievement.ID == _achievementName) {
					if(targettedAchievement.Progress < targettedAchievement.Goal)
					{
						targettedAchievement.Progress = _directProgress;
						
						if(!editedAchievements.Contains (_achievementName))
						{
							editedAchievements.Add (_achievementName);
						}
						
						if(targettedAchievement.Progress >= targettedAchievement.Goal)
						{
							targettedAchievement.Progress = targettedAchievement.Goal;
							AddAchievmentProgress(targettedAchievement.ID, targettedAchievement.Progress, targettedAchievement.Goal);
							
							if(HUDAchievementDisplay.instance != null)
							{
								HUDAchievementDisplay.instance.DisplayAchievement(targettedAchievement);
							}
							
							GameController.SaveAchievementProgress(targettedAchievement.ID, targettedAchievement.Progress);
						}
					}
					return;
				}
			}
		}
		catch (System.NullReferenceException ex)
		{
			Debug.LogError ("NullReference in Achievmentscontroller");
			Debug.LogException (ex);
		}
		
	}

	/// <summary>
	/// Sets each cup achievement to the total cup count while it is below its threshold: 210 for
	/// worldchampion and 300 for universechampion. Example: with 250 cups and worldchampion already
	/// at 210, only universechampion is set, to 250. Both names must exist in the save list,
	/// because the result of GetAchievement is used directly.
	/// </summary>
	public void UpdateWorldAndUniverseChampion(int _cups)
	{
		if(GetAchievement ("worldchampion").Progress < 210)
		{
			UpdateLocalAchievementProgressDirect ("worldchampion", _cups);
		}

		if(GetAchievement ("universechampion").Progress < 300)
		{
			UpdateLocalAchievementProgressDirect ("universechampion", _cups);
		}
	}

	/// <summary>
	/// Uploads the current progress of each edited ID, writes the save game, then empties
	/// editedAchievements so the next call sends only newer changes.
	/// </summary>
	public void UpdateWithOnlineAchievements ()
	{
		// Upload changed achievements when player is online

		for (int i = 0; i < editedAchievements.Count; i++) {
			for (int a = 0; a < achievementsInSaveGame.Count; a++) {
				var achievement = achievementsInSaveGame[a];
				if(achievement.ID == editedAchievements[i])
				{
					AddAchievmentProgress(achievement.ID, achievement.Progress, achievement.Goal);
				}
			}
		}

		SaveAchievementsToSaveGame ();

		editedAchievements.Clear ();
	}

	/// <summary>
	/// Sends every achievement in the save list through AddAchievmentProgress, completed or not,
	/// whatever editedAchievements holds.
	/// </summary>
	public static void SyncOfflineWithOnlineAchievements()
	{
		// Upload everything at once (only use once or with minimum interations)

		for (int i = 0; i < instance.achievementsInSaveGame.Count; i++) 
		{
			var achievement = instance.achievementsInSaveGame[i];
			instance.AddAchievmentProgress(achievement.ID, achievement.Progress, achievement.Goal);
		}
	}

	public static void SyncOnlineAchievementsWithLocal()
	{
		// will receive achievements from online and sync with local achievements
		galrerel.SocialGamingManager.Instance.RequestAchievements ();
	}

	/// <summary>
	/// For each online entry, finds the local entry with the same identifier. If the online entry
	/// is unlocked, the local one is set to its goal; if online progress is equal or higher, it is
	/// copied down; if local progress is higher, it is uploaded instead. Example: local 7, online
	/// 4, goal 10 sends 7 of 10. Online entries with no local match are ignored, and the save is
	/// written once at the end.
	/// </summary>
	public void SyncAndroidAchievments(List<galrerel.SocialGamingManager.Achievement> achievementList)
	{
		// compare local and online achievements, uses higher achievements for local SaveGame

		for (int i = 0; i < achievementList.Count; i++)
		{
			var achievementOnline = achievementList[i];

			for (int a = 0; a < achievementsInSaveGame.Count; a++) 
			{
				var achievementLocal = achievementsInSaveGame[a];
				
				// Find correct ID
				if(achievementLocal.ID == achievementOnline.AchievementIdentifier)
				{
					// Check if Completed
					if(achievementOnline.IsUnlocked)
					{
						achievementLocal.Progress = achievementLocal.Goal;	
					}
					else if(achievementOnline.Progress >= achievementLocal.Progress) // Not completed
					{
						achievementLocal.Progress = achievementOnline.Progress;
					}
					else
                    {
						// Progress and goal are cast to int, which truncates toward zero, so a
						// local 7.9 is sent as 7.
						AddAchievmentProgress(achievementOnline.AchievementIdentifier, (int)achievementLocal.Progress, (int)achievementLocal.Goal);
					}
					break;
				}


			}
		}

		GameController.instance.WriteSaveGame ();
	}

	/// <summary>
	/// Returns the ratio times 100, so 3 of 12 gives 25. A zero goal yields infinity or NaN under
	/// float division rather than an exception.
	/// </summary>
	public float GetPercent(float achievementProgressNow, float achievmentGoal)
	{
		return achievementProgressNow / achievmentGoal * 100f;
	}

	#endregion

	#region GAME CENTER - GPG/XBOX LIVE/STEAM

	/// <summary>
	/// Processes the authentication by logging in the player (used by GPG/XBOXLIVE/STEAM/GC)
	/// </summary>
	/// <param name="success">If set to <c>true</c> success.</param>
	private void ProcessAuthentication (bool success)
	{
		if (success) {
			// Request loaded achievements, and register a callback for processing them
			Social.LoadAchievements (ProcessLoadedAchievements);

		}
	}

	/// <summary>
	/// Processes the loaded achievements.
	/// </summary>
	/// <param name="achievements">Achievements.</param>
	private void ProcessLoadedAchievements (IAchievement[] achievements)
	{
	}

	/// <summary>
	/// Adds the achievment progress.
	/// </summary>
	/// <param name="achievementName">Achievement name.</param>
	/// <param name="achievementProgressNow">Achievement progress now.</param>
	/// <param name="achievementGoal">Achievement goal.</param>
	private void AddAchievmentProgress (string achievementName, float achievementProgressNow, float achievementGoal)
	{
		// A goal of exactly 1 marks a one-step achievement, which is unlocked directly. Any other
		// goal reports integer progress out of the goal, so 2.6 of 5 is sent as 2 of 5.
		if (achievementGoal != 1) 
		{
			galrerel.SocialGamingManager.Instance.SetAchievementProgress(achievementName, (int)achievementProgressNow, (int)achievementGoal, true);
		} 
		else 
		{
			galrerel.SocialGamingManager.Instance.UnlockAchievement(achievementName, true);
		}
	}

	#endregion

	#region ANDROID HANDLING (helper)
	/// <summary>
	/// Fills the google play IDs dictionary.
	/// </summary>
	Dictionary<string, string> googlePlayIDsDictionary;
	/// <summary>
	/// Maps local achievement IDs to Google Play ID strings; Dictionary.Add throws on a duplicate
	/// key, so each local ID may be added only once.
	/// </summary>
	private void CreateGooglePlayAchievmentList()
	{
		// Will be filled with all region 1 achievments
		googlePlayIDsDictionary = new Dictionary<string, string> ();
		
		googlePlayIDsDictionary.Add ("ownrules", "GPG_ACHIEVEMENT_ID_OWNRULES");
		googlePlayIDsDictionary.Add ("fightbullies", "GPG_ACHIEVEMENT_ID_FIGHTBULLIES");
		googlePlayIDsDictionary.Add ("mindthegap", "GPG_ACHIEVEMENT_ID_MINDTHEGAP");
		googlePlayIDsDictionary.Add ("newcomer", "GPG_ACHIEVEMENT_ID_NEWCOMER");
		googlePlayIDsDictionary.Add ("hobbykicker", "GPG_ACHIEVEMENT_ID_HOBBYKICKER");
		googlePlayIDsDictionary.Add ("amateurfootballer", "GPG_ACHIEVEMENT_ID_AMATEURFOOTBALLER");
		googlePlayIDsDictionary.Add ("prosoccerplayer", "GPG_ACHIEVEMENT_ID_PROSOCCERPLAYER");
		googlePlayIDsDictionary.Add ("soccermaster", "GPG_ACHIEVEMENT_ID_SOCCERMASTER");
		googlePlayIDsDictionary.Add ("soccerchampion", "GPG_ACHIEVEMENT_ID_SOCCERCHAMPION");
		googlePlayIDsDictionary.Add ("soccercelebrity", "GPG_ACHIEVEMENT_ID_SOCCERCELEBRITY");
		googlePlayIDsDictionary.Add ("socceridol", "GPG_ACHIEVEMENT_ID_SOCCERIDOL");
		googlePlayIDsDictionary.Add ("soccerking", "GPG_ACHIEVEMENT_ID_SOCCERKING");
		googlePlayIDsDictionary.Add ("soccergod", "GPG_ACHIEVEMENT_ID_SOCCERGOD");
		googlePlayIDsDictionary.Add ("luckystrike", "GPG_ACHIEVEMENT_ID_LUCKYSTRIKE");
		googlePlayIDsDictionary.Add ("99problems", "GPG_ACHIEVEMENT_ID_99PROBLEMS");
		googlePlayIDsDictionary.Add ("topscorer", "GPG_ACHIEVEMENT_ID_TOPSCORER");
		googlePlayIDsDictionary.Add ("neat", "GPG_ACHIEVEMENT_ID_NEAT");
		googlePlayIDsDictionary.Add ("nice", "GPG_ACHIEVEMENT_ID_NICE");
		googlePlayIDsDictionary.Add ("great", "GPG_ACHIEVEMENT_ID_GREAT");
		googlePlayIDsDictionary.Add ("awesome", "GPG_ACHIEVEMENT_ID_AWESOME");
		googlePlayIDsDictionary.Add ("super", "GPG_ACHIEVEMENT_ID_SUPER");
		googlePlayIDsDictionary.Add ("wow", "GPG_ACHIEVEMENT_ID_WOW");
		googlePlayIDsDictionary.Add ("impressive", "GPG_ACHIEVEMENT_ID_IMPRESSIVE");
		googlePlayIDsDictionary.Add ("sensational", "GPG_ACHIEVEMENT_ID_SENSATIONAL");
		googlePlayIDsDictionary.Add ("heroic", "GPG_ACHIEVEMENT_ID_HEROIC");
		googlePlayIDsDictionary.Add ("epic", "GPG_ACHIEVEMENT_ID_EPIC");
		googlePlayIDsDictionary.Add ("worldchampion", "GPG_ACHIEVEMENT_ID_WORLDCHAMPION");
		googlePlayIDsDictionary.Add ("universechampion", "GPG_ACHIEVEMENT_ID_UNIVERSECHAMPION");
	}
	#endregion

	#region STEAM/XBOX/GAMECENTER/GPG/(ANDROID) IDENTIFYING
	/// <summary>
	/// Adds the online achievement to local.
	/// </summary>
	/// <param name="_achievement">Achievement.</param>
	private void AddOnlineAchievementToLocal (IAchievement _achievement)
	{
		// Translates the platform's ID back to a local ID and stays empty on platforms other than
		// Xbox, iOS and Android. The matching local entry is then set to its goal if completed, or
		// otherwise scaled from the online percentage.
		string _achievementIDlocal = string.Empty;

		if (Application.platform == RuntimePlatform.XboxOne || Application.platform == RuntimePlatform.XBOX360) 
		{
			_achievementIDlocal = XboxGetAchievementName (_achievement.id);
		} 
		else if (Application.platform == RuntimePlatform.IPhonePlayer) 
		{
			_achievementIDlocal = iOSGetAchievementName (_achievement.id);
		} 
		else if (Application.platform == RuntimePlatform.Android) 
		{
			_achievementIDlocal = ANDRIODGetAchievementName (_achievement.id);
		}

		foreach (var achievement in achievementsInSaveGame) 
		{
			if(achievement.ID == _achievementIDlocal)
			{
				if(_achievement.completed)
				{
					achievement.Progress = achievement.Goal;
				}
				else
				{
					// percentCompleted runs from 0 to 100 and is scaled onto the goal: goal 99 at
					// 50 percent gives 49.5.
					achievement.Progress = ((achievement.Goal/100f) * (float)_achievement.percentCompleted);
					
					// Progress for 99problems is truncated to a whole number, so 49.5 becomes 49.
					if(achievement.ID == "99problems")
					{
						achievement.Progress = (int)achievement.Progress;
					}
				}
			}
		}
	}

	/// <summary>
	/// Gets the achievement ID for the current platform.
	/// </summary>
	/// <returns>The achievement ID.</returns>
	/// <param name="achievementName">Achievement name.</param>
	private string GetAchievemntID(string achievementName)
	{
		// Returns the platform's ID for a local name, or an empty string on other platforms.
		string achievementID = string.Empty;
		
		if (Application.platform == RuntimePlatform.XboxOne || Application.platform == RuntimePlatform.XBOX360) {
			achievementID = GetAchievementIDXbox(achievementName);
		} else if (Application.platform == RuntimePlatform.IPhonePlayer) {
			achievementID = GetAchievementIDiOS(achievementName);
		} else if (Application.platform == RuntimePlatform.Android) {
			achievementID = GetAchievementIDANDRIOD(achievementName);
		}

		return achievementID;
	}

	/// <summary>
	/// Gets the achievement identifier xbox.
	/// </summary>
	/// <returns>The achievement identifier xbox.</returns>
	/// <param name="_achievementName">Achievement name.</param>
	private string GetAchievementIDXbox(string _achievementName)
	{
		// Xbox IDs are the local names unchanged.
		return _achievementName;
	}

	/// <summary>
	/// Gets the achievement identifier i os.
	/// </summary>
	/// <returns>The achievement identifier i os.</returns>
	/// <param name="_achievementName">Achievement name.</param>
	private string GetAchievementIDiOS(string _achievementName)
	{
		// iOS IDs are the local name after a fixed dotted prefix; iOSGetAchievementName reverses
		// this by keeping the last dot-separated part.
		return "com.hg.spsfootball." + _achievementName;
	}

	/// <summary>
	/// Gets the achievement identifier ANDRIOD.
	/// </summary>
	/// <returns>The achievement identifier ANDRIOD.</returns>
	/// <param name="_achievementName">Achievement name.</param>
	private string GetAchievementIDANDRIOD(string _achievementName)
	{
		// An unknown name returns an empty string instead of throwing KeyNotFoundException.
		if(googlePlayIDsDictionary.ContainsKey(_achievementName))
		{
			return googlePlayIDsDictionary[_achievementName];
		}
		else
		{
			return "";
		}
	}
	
	/// <summary>
	/// Gets the name of the ANDRIOD achievement.
	/// </summary>
	/// <returns>The ANDRIOD achievement name.</returns>
	/// <param name="_achievementID">Achievement I.</param>
	private string ANDRIODGetAchievementName(string _achievementID)
	{
		// Reverse lookup that scans the values and returns the first key whose value equals the
		// ID, or an empty string if none does.
		foreach (var key in googlePlayIDsDictionary.Keys) 
		{
			if(googlePlayIDsDictionary[key].Equals(_achievementID))
			{
				return key;
			}
		}
		
		return string.Empty;
	}
	
	/// <summary>
	/// Gets the name of the xbox achievement.
	/// </summary>
	/// <returns>The xbox achievement name.</returns>
	/// <param name="_achievementID">_achievement ID.</param>
	private string XboxGetAchievementName(string _achievementID)
	{
		return _achievementID;
	}

	/// <summary>
	/// Gets the name of the iOS achievement.
	/// </summary>
	/// <returns>The iOS achievement name.</returns>
	/// <param name="_achievementID">_achievement ID.</param>
	private string iOSGetAchievementName(string _achievementID)
	{
		// Keeps the text after the last dot, so an ID with no dot comes back whole.
		string[] stringNames = _achievementID.Split('.');

		return stringNames[stringNames.Length-1];
	}

	#endregion
}
