/*
 * A social-gaming connector with no service behind it. Init reports success, and Login reports
 * failure straight back to SocialGamingManager as a native message. Every other request does
 * nothing. The base class receives "dummy" as the module type and an empty class name. Because the
 * failure is delivered by a direct call, it reaches the manager inside the Login call itself.
 */
using galrerel;

namespace miberen
{
	public class SocialGamingBackendDummy : SocialGamingConnector
	{
		/// <summary>
		/// The message id sent for a failed login. It must match the id the manager handles as that
		/// callback.
		/// </summary>
		private const int CALLBACK_FIRE_ON_LOGIN_FAILED = 1; // SocialGamingManager.CallbackMethods

		public SocialGamingBackendDummy( string moduleIdentifier )
			: base( moduleIdentifier, "dummy", string.Empty )
		{
		}

		/// <summary>
		/// Reports success even though nothing is set up, so callers go on to use this connector.
		/// </summary>
		public override bool Init()
		{
			return true;
		}

		public override void Dispose()
		{
		}

		// no service to sign in to: the login fails
		public override void Login()
		{
			// The message has empty arguments and null binary data, so the failure carries no
			// details.
			SocialGamingManager.Instance.OnNativeMessageReceived( CALLBACK_FIRE_ON_LOGIN_FAILED, ModuleIdentifier, new string[0], null );
		}

		/// <summary>
		/// All the members from here on are empty, so this connector never produces a logout,
		/// score, achievement or quest result.
		/// </summary>
		public override void Logout() {}
		public override void RequestScores( string leaderboardIdentifier, int context, int timescope, bool includePlayer ) {}
		public override void SendScore( string leaderboardIdentifier, long score ) {}
		public override void ShowLeaderboard( string leaderboardIdentifier, int context, int timescope ) {}
		public override void RequestAchievements() {}
		public override void UnlockAchievement( string achievementIdentifier, bool forceSend ) {}
		public override void SetAchievementProgress( string achievementIdentifier, int steps, int totalSteps, bool forceSend ) {}
		public override void ShowAchievements() {}
		public override void ShowQuests( string questIdentifier ) {}
		public override void LoadQuests() {}
		public override void AcceptQuest( string questIdentifier ) {}
		public override void ClaimQuest( string questIdentifier, string milestoneIdentifier ) {}
		public override void SendQuestEvent( string eventIdentifier, int increment ) {}
	}
}
