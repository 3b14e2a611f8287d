/*
 * Abstract base for social-gaming backends. It adds login, leaderboard, achievement and quest
 * operations to a backend connector, and each concrete backend implements them. It also holds the
 * state those operations share: the current player, plus player profiles and quests keyed by
 * string. The constructor forwards the module id, type and class to the base and creates both
 * dictionaries empty.
 */
using System.Collections.Generic;

using galrerel;

namespace miberen
{
	public abstract class SocialGamingConnector : AbstractBackendConnector
	{
		/// <summary>
		/// Public get and set with no default, so it is null until something assigns it.
		/// </summary>
		public SocialGamingManager.PlayerProfile CurrentPlayer { get; set; }
		/// <summary>
		/// Its setter is private, so the dictionary made in the constructor is never null and never
		/// replaced; callers change its contents only.
		/// </summary>
		public Dictionary< string, SocialGamingManager.PlayerProfile > Players { get; private set; }
		public Dictionary< string, SocialGamingManager.Quest > Quests { get; private set; }

		/// <summary>
		/// Subclasses must call this so that Players and Quests exist before any operation runs.
		/// </summary>
		public SocialGamingConnector( string moduleIdentifier, string moduleType, string moduleClass )
			: base( moduleIdentifier, moduleType, moduleClass )
		{
			Players = new Dictionary< string, SocialGamingManager.PlayerProfile >();
			Quests = new Dictionary< string, SocialGamingManager.Quest >();
		}

		public abstract void Login();
		public abstract void Logout();
		/// <summary>
		/// context and timescope are plain ints passed straight through to the backend; this class
		/// gives them no meaning.
		/// </summary>
		public abstract void RequestScores( string leaderboardIdentifier, int context, int timescope, bool includePlayer );
		public abstract void SendScore( string leaderboardIdentifier, long score );
		public abstract void ShowLeaderboard( string leaderboardIdentifier, int context, int timescope );
		public abstract void RequestAchievements();
		public abstract void UnlockAchievement( string achievementIdentifier, bool forceSend );
		public abstract void SetAchievementProgress( string achievementIdentifier, int steps, int totalSteps, bool forceSend );
		public abstract void ShowAchievements();
		public abstract void ShowQuests( string questIdentifier );
		public abstract void LoadQuests();
		public abstract void AcceptQuest( string questIdentifier );
		public abstract void ClaimQuest( string questIdentifier, string milestoneIdentifier );
		public abstract void SendQuestEvent( string eventIdentifier, int increment );
	}
}
