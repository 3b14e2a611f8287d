/*
 * Forwards each social-gaming request (login, leaderboards, achievements, quests) to static
 * methods of one Android Java class through Unity's JNI bridge. The class object is held in a
 * static field, so every instance shares it. The first Init creates and configures it, and each
 * later call names its module by passing ModuleIdentifier first. Init must therefore run before
 * any other method of any instance.
 */
using UnityEngine;
using galrerel;

namespace miberen
{
	internal class SocialGamingConnectorJava : SocialGamingConnector
	{
		/// <summary>
		/// Shared by all instances; stays null until the first Init.
		/// </summary>
		private static AndroidJavaClass sManagerClass = null;

		public SocialGamingConnectorJava( string moduleIdentifier, string moduleType, string moduleClass )
			: base( moduleIdentifier, moduleType, moduleClass )
		{
		}

		public override bool Init()
		{
			// Only the first Init, across all instances, loads and configures the Java class;
			// later ones reuse it.
			if ( sManagerClass == null )
			{
				sManagerClass = new AndroidJavaClass( "com.hg.android.cocos2dx.galrerel.SocialGamingManager" );
				// configure is called once, before any init, with a delegate built from the
				// SocialGamingManager instance.
				sManagerClass.CallStatic( "configure", NativeMessageHandler.CreateNativeDelegate( SocialGamingManager.Instance ) );
			}

			// The Java init's result is this module's result; the backend data looked up for
			// ModuleIdentifier is converted before it is passed.
			return sManagerClass.CallStatic<bool>( "init", ModuleIdentifier, ModuleClass, convertDictionary( SocialGamingManager.Instance.GetBackendData( ModuleIdentifier ) ) );
		}

		public override void Dispose()
		{
			sManagerClass.CallStatic( "dispose", ModuleIdentifier );
		}

		public override void Login()
		{
			sManagerClass.CallStatic( "login", ModuleIdentifier );
		}

		public override void Logout()
		{
			sManagerClass.CallStatic( "logout", ModuleIdentifier );
		}

		/// <summary>
		/// context and timescope go to Java as plain ints, unchanged.
		/// </summary>
		public override void RequestScores( string leaderboardIdentifier, int context, int timescope, bool includePlayer )
		{
			sManagerClass.CallStatic( "requestScores", ModuleIdentifier, leaderboardIdentifier, context, timescope, includePlayer );
		}

		public override void SendScore( string leaderboardIdentifier, long score )
		{
			sManagerClass.CallStatic( "sendScore", ModuleIdentifier, leaderboardIdentifier, score );
		}

		public override void ShowLeaderboard( string leaderboardIdentifier, int context, int timescope )
		{
			sManagerClass.CallStatic( "showLeaderboard", ModuleIdentifier, leaderboardIdentifier, context, timescope );
		}

		public override void RequestAchievements()
		{
			sManagerClass.CallStatic( "requestAchievements", ModuleIdentifier );
		}

		public override void UnlockAchievement( string achievementIdentifier, bool forceSend )
		{
			sManagerClass.CallStatic( "unlockAchievement", ModuleIdentifier, achievementIdentifier, forceSend );
		}

		/// <summary>
		/// steps and totalSteps are passed as given, with no range check here.
		/// </summary>
		public override void SetAchievementProgress( string achievementIdentifier, int steps, int totalSteps, bool forceSend )
		{
			sManagerClass.CallStatic( "setAchievementProgress", ModuleIdentifier, achievementIdentifier, steps, totalSteps, forceSend );
		}

		public override void ShowAchievements()
		{
			sManagerClass.CallStatic( "showAchievements", ModuleIdentifier );
		}

		public override void ShowQuests( string questIdentifier )
		{
			sManagerClass.CallStatic( "showQuests", ModuleIdentifier, questIdentifier );
		}

		public override void LoadQuests()
		{
			sManagerClass.CallStatic( "loadQuests", ModuleIdentifier );
		}

		public override void AcceptQuest( string questIdentifier )
		{
			sManagerClass.CallStatic( "acceptQuest", ModuleIdentifier, questIdentifier );
		}

		public override void ClaimQuest( string questIdentifier, string milestoneIdentifier )
		{
			sManagerClass.CallStatic( "claimQuest", ModuleIdentifier, questIdentifier, milestoneIdentifier );
		}

		public override void SendQuestEvent( string eventIdentifier, int increment )
		{
			sManagerClass.CallStatic( "sendQuestEvent", ModuleIdentifier, eventIdentifier, increment );
		}
	}
}
