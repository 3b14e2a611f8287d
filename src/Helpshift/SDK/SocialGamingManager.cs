/*
 * Routes social gaming requests (login, scores, achievements, quests) from the game to a
 * per-module SocialGamingConnector, and turns integer-coded native messages back into calls on
 * registered Delegate listeners. Requests go down through GetModule to a connector. Results come
 * back through OnNativeMessageReceived, which parses string arguments and hands them to the
 * private fire methods. The connectors' Players, Quests and CurrentPlayer caches are the shared
 * state between both directions. A player must arrive through a create-player message before login
 * or score messages can refer to it, and a quest must arrive through a quest-received message
 * before accept, claim or complete messages can find it.
 */
using System.Collections.Generic;
using System;

using miberen;

namespace galrerel
{
	/// <summary>
	/// Works in two directions: the public methods push requests down to a connector, and
	/// OnNativeMessageReceived, from INativeMessageReceiver, brings results back up. The generic
	/// arguments tie the base class to SocialGamingConnector and to the nested Delegate listener
	/// interface.
	/// </summary>
	[Plugin]
	public class SocialGamingManager : AbstractManager< SocialGamingManager, SocialGamingConnector, SocialGamingManager.Delegate >, INativeMessageReceiver
	{
		public SocialGamingManager ()
		{
		}

		/**
		 * Open the native login dialog for a specific module or the first module that was added to the connector pool if no module identifier is give..
		 */
		public void Login( string moduleIdentifier = null )
		{
			// Every public request method uses this same pair of guards. Before initialization, or
			// when GetModule finds no connector for the identifier, the call is dropped with no
			// callback and no error to the caller.
			if ( IsInitialized )
			{
				SocialGamingConnector connector;
				// The login outcome is not returned here. The manager learns the logged-in player
				// only when a login message reaches fireOnLogin.
				if ( ( connector = GetModule( moduleIdentifier ) ) != null )
				{
					connector.Login();
				}
			}
		}

		/**
		 * Logout of specific module or the first module that was added to the connector pool if no module identifier is give.
		 */
		public void Logout( string moduleIdentifier = null )
		{
			// CurrentPlayer is not cleared here. The message handlers clear it on logout or failed
			// login, so GetActivePlayer can still return the old player until that message
			// arrives.
			if ( IsInitialized )
			{
				SocialGamingConnector connector;
				if ( ( connector = GetModule( moduleIdentifier ) ) != null )
				{
					connector.Logout();
				}
			}
		}

		/**
		 * Get player profile object for active player of specific module or the first module that was added to the connector
		 * pool if no module identifier is given. Returns NULL if the module is not logged in or the identifier is wrong.
		 */
		public SocialGamingManager.PlayerProfile GetActivePlayer( string moduleIdentifier = null )
		{
			if ( IsInitialized )
			{
				SocialGamingConnector connector;
				// The same guards as the request methods apply here, but a value is returned
				// instead of a request being forwarded.
				if ( ( connector = GetModule( moduleIdentifier ) ) != null )
				{
					// CurrentPlayer is set by fireOnLogin from the Players cache. It is null if no
					// create-player message for that identifier came before the login message.
					return connector.CurrentPlayer;
				}
			}
			// Also null when the manager is not initialized or no connector matches the
			// identifier.
			return null;
		}

		/**
		 * Request scores for specific module or the first module that was added to the connector pool if no module identifier
		 * is given.
		 */
		public void RequestScores( string leaderboardIdentifier, LeaderboardContext context, LeaderboardTimescope timescope, bool includePlayer, string moduleIdentifier = null )
		{
			if ( IsInitialized )
			{
				SocialGamingConnector connector;
				if ( ( connector = GetModule( moduleIdentifier ) ) != null )
				{
					// The enums are passed as their declaration positions. For example, FRIENDS
					// becomes 1 and WEEK becomes 1, so the receiving side must share this
					// ordering. The scores come back as a SCORES_RECEIVED message parsed in
					// OnNativeMessageReceived.
					connector.RequestScores( leaderboardIdentifier, (int)context, (int)timescope, includePlayer );
				}
			}
		}

		/**
		 * Send a score for a specific module or the first module that was added to the connector pool if no module identifier
		 * is given.
		 */
		public void SendScore( string leaderboardIdentifier, long score, string moduleIdentifier = null )
		{
			if ( IsInitialized )
			{
				SocialGamingConnector connector;
				if ( ( connector = GetModule( moduleIdentifier ) ) != null )
				{
					// The score is forwarded unchanged. The success and failure messages carry the
					// leaderboard identifier and the score back as text, which is parsed with
					// Convert.ToInt64.
					connector.SendScore( leaderboardIdentifier, score );
				}
			}
		}

		/**
		 * Show native leaderboard view for a specific module or the first module that was added to the connector pool
		 * if no module identifier is given.
		 */
		public void ShowLeaderboard( string leaderboardIdentifier, LeaderboardContext context, LeaderboardTimescope timescope, string moduleIdentifier = null )
		{
			if ( IsInitialized )
			{
				SocialGamingConnector connector;
				if ( ( connector = GetModule( moduleIdentifier ) ) != null )
				{
					// The same integer mapping as RequestScores applies. For example, USER_ONLY is
					// sent as 2 and COMPLETE as 4.
					connector.ShowLeaderboard( leaderboardIdentifier, (int)context, (int)timescope );
				}
			}
		}

		/**
		 * Request achievementfor a specific module or the first module that was added to the connector pool
		 * if no module identifier is given.
		 */
		public void RequestAchievements( string moduleIdentifier = null )
		{
			if ( IsInitialized )
			{
				SocialGamingConnector connector;
				if ( ( connector = GetModule( moduleIdentifier ) ) != null )
				{
					// The achievements come back as an ACHIEVEMENTS_RECEIVED message, whose
					// arguments are parsed in groups of three into Achievement objects.
					connector.RequestAchievements();
				}
			}
		}

		/**
		 * Unlock an achievement for a specific module or the first module that was added to the connector pool if
		 * no module identifier is given.
		 */
		public void UnlockAchievement( string achievementIdentifier, bool forceSend, string moduleIdentifier = null )
		{
			if ( IsInitialized )
			{
				SocialGamingConnector connector;
				if ( ( connector = GetModule( moduleIdentifier ) ) != null )
				{
					// forceSend is passed through untouched; this class does not interpret it.
					connector.UnlockAchievement( achievementIdentifier, forceSend );
				}
			}
		}

		/**
		 * Set a progress amount for a certain achievements on a specific module or the first module that was
		 * added to the connector pool if no module identifier is given.
		 */
		public void SetAchievementProgress( string achievementIdentifier, int steps, int totalSteps, bool forceSend, string moduleIdentifier = null )
		{
			if ( IsInitialized )
			{
				SocialGamingConnector connector;
				if ( ( connector = GetModule( moduleIdentifier ) ) != null )
				{
					// No range check is done here. For example, steps 3 and totalSteps 10 reach
					// the connector as 3 and 10, and the Achievement objects built later carry
					// only a single progress value.
					connector.SetAchievementProgress( achievementIdentifier, steps, totalSteps, forceSend );
				}
			}
		}

		/**
		 * Show native achievement view for a specific module or for the first module that was added
		 * to the connector pool if no module identifier is given.
		 */
		public void ShowAchievements( string moduleIdentifier = null )
		{
			if ( IsInitialized )
			{
				SocialGamingConnector connector;
				if ( ( connector = GetModule( moduleIdentifier ) ) != null )
				{
					connector.ShowAchievements();
				}
			}
		}

		/**
		 * Open native native quest dialog
		 */
		public void ShowQuests( string questIdentifier, string moduleIdentifier = null )
		{
			if ( IsInitialized )
			{
				SocialGamingConnector connector;
				if ( ( connector = GetModule( moduleIdentifier ) ) != null )
				{
					// The quest identifier is forwarded as given and is not looked up in the
					// connector's Quests cache first.
					connector.ShowQuests( questIdentifier );
				}
			}
		}

		/**
		 * Load quests for a specific module or for the first module that was added to the connector pool if no module
		 * identifier is given.
		 */
		public void LoadQuests( string moduleIdentifier = null )
		{
			if ( IsInitialized )
			{
				SocialGamingConnector connector;
				if ( ( connector = GetModule( moduleIdentifier ) ) != null )
				{
					// The quest handlers fill connector.Quests one entry per quest-received
					// message. A quests-loaded message then gives listeners a list copied from
					// that cache.
					connector.LoadQuests();
				}
			}
		}

		/**
		 * Accept a quest for a specific module or for the first module that was added to the connector pool if no module
		 * identifier is given.
		 */
		public void AcceptQuest( string questIdentifier, string moduleIdentifier = null )
		{
			if ( IsInitialized )
			{
				SocialGamingConnector connector;
				if ( ( connector = GetModule( moduleIdentifier ) ) != null )
				{
					// The request is sent even for unknown quests. However, OnQuestAccepted only
					// reaches listeners if the accepted quest is in the Quests cache by then.
					connector.AcceptQuest( questIdentifier );
				}
			}
		}

		/**
		 * Claim a quest for a specific module or for the first module that was added to the connector pool if no module
		 * identifier is given.
		 */
		public void ClaimQuest( string questIdentifier, string moduleIdentifier = null )
		{
			if ( IsInitialized )
			{
				SocialGamingConnector connector;
				if ( ( connector = GetModule( moduleIdentifier ) ) != null )
				{
					// Unlike the other quest calls, claiming needs the cached Quest, because the
					// claim also carries its current milestone identifier.
					SocialGamingManager.Quest quest = null;
					if ( connector.Quests.TryGetValue( questIdentifier, out quest ) )
					{
						// The milestone comes from the last quest-received message for this quest,
						// via the constructor or updateQuest.
						connector.ClaimQuest( questIdentifier, quest.MilestoneIdentifier );
					}
					else
					{
						// The failure is reported at once and locally, under the connector's own
						// ModuleIdentifier rather than the argument, which may have been null.
						fireOnFailedToClaimQuest( connector.ModuleIdentifier, questIdentifier );
					}
				}
			}
		}

		/**
		 * Send a quest event for a specific module or for the first module that was added to the connector pool if no module
		 * identifier is given.
		 */
		public void SendQuestEvent( string eventIdentifer, int increment, string moduleIdentifier = null )
		{
			if ( IsInitialized )
			{
				SocialGamingConnector connector;
				if ( ( connector = GetModule( moduleIdentifier ) ) != null )
				{
					// The increment is forwarded as given, with no sign or range check here.
					connector.SendQuestEvent( eventIdentifer, increment );
				}
			}
		}

		public static void RegisterPlugin()
		{
			// Registers under the name "SocialGamingManager" with version string "1.0.0" and an
			// empty third field.
			PluginRegistry.RegisterPlugin( new PluginDescriptor( "SocialGamingManager", "1.0.0", String.Empty ) );
		}

		/// <summary>
		/// Overrides the base class factory method and returns a SocialGamingBackendDummy bound to
		/// the requested module identifier.
		/// </summary>
		protected override SocialGamingConnector CreateDummyConnector( string moduleIdentifier )
		{
			return new SocialGamingBackendDummy( moduleIdentifier );
		}

		#region Native callbacks

		/// <summary>
		/// Dispatches one native message. messageIdentifier selects the branch, moduleIdentifier
		/// selects the connector and listeners, and messageArguments holds numbers as text in a
		/// fixed layout for each branch. Each branch reads the argument positions it expects, so a
		/// shorter array throws IndexOutOfRangeException, and a non-numeric text throws
		/// FormatException from Convert.
		/// </summary>
		public void OnNativeMessageReceived( int messageIdentifier, string moduleIdentifier, string[] messageArguments, byte[] binaryData )
		{
			// Casting an int to an enum does not validate it. A number with no matching member
			// falls to the default branch and is ignored.
			CallbackMethods method = (CallbackMethods)messageIdentifier;
			switch ( method )
			{
				case CallbackMethods.CALLBACK_FIRE_ON_LOGIN:
					// Argument 0 is the player identifier, which must already be in the
					// connector's Players cache.
					fireOnLogin( moduleIdentifier, messageArguments[0] );
					break;
				case CallbackMethods.CALLBACK_FIRE_ON_LOGIN_FAILED:
					fireOnLoginFailed( moduleIdentifier );
					break;
				case CallbackMethods.CALLBACK_FIRE_ON_LOGOUT:
					fireOnLogout( moduleIdentifier );
					break;
				case CallbackMethods.CALLBACK_FIRE_ON_CREATE_PLAYER:
					// The arguments are the player identifier, display name and avatar URL, in
					// that order.
					fireOnCreatePlayer( moduleIdentifier, messageArguments[0], messageArguments[1], messageArguments[2] );
					break;
				case CallbackMethods.CALLBACK_FIRE_ON_IMAGE_LOADED:
					fireOnImageLoaded( moduleIdentifier, messageArguments[0], Convert.ToInt32( messageArguments[1] ), binaryData );
					break;
				case CallbackMethods.CALLBACK_FIRE_ON_SOCIAL_GAMING_UI_CLOSED:
					fireOnSocialGamingUIClosed( moduleIdentifier );
					break;
				case CallbackMethods.CALLBACK_FIRE_ON_SCORE_SUBMITTED:
					// Argument 0 is the leaderboard identifier and argument 1 the score as decimal
					// text.
					fireOnScoreSubmitted( moduleIdentifier, messageArguments[0], Convert.ToInt64( messageArguments[1] ) );
					break;
				case CallbackMethods.CALLBACK_FIRE_ON_FAILED_TO_SUBMIT_SCORE:
					fireOnFailedToSubmitScore( moduleIdentifier, messageArguments[0], Convert.ToInt64( messageArguments[1] ) );
					break;
				case CallbackMethods.CALLBACK_FIRE_ON_SCORES_RECEIVED:
				{
					// Scores refer to players by identifier, so the connector's Players cache is
					// needed. Without a connector the message is dropped and no listener hears of
					// it.
					SocialGamingConnector connector = GetModule( moduleIdentifier );
					if ( connector == null )
					{
						break;
					}
					string leaderboardIdentifier = messageArguments[0];
					List< SocialGamingManager.ScoreEntry > scoreList = new List< SocialGamingManager.ScoreEntry >();
					// The layout is the leaderboard identifier followed by pairs of player
					// identifier and score. For example, ["lb", "p1", "100", "p2", "50"] visits i
					// = 1 and i = 3, giving two entries.
					for ( int i = 1; i < messageArguments.Length; i += 2 )
					{
						SocialGamingManager.PlayerProfile player = null;
						// Pairs whose player has not been created yet are skipped silently, so the
						// list can be shorter than the pairs sent, or empty.
						if ( connector.Players.TryGetValue( messageArguments[i], out player ) )
						{
							long score = Convert.ToInt64( messageArguments[i + 1] );
							scoreList.Add( new SocialGamingManager.ScoreEntry( player, score ) );
						}
					}
					// Listeners are notified even when the list is empty.
					fireOnScoresReceived( moduleIdentifier, leaderboardIdentifier, scoreList );
					break;
				}
				case CallbackMethods.CALLBACK_FIRE_ON_FAILED_TO_RECEIVE_SCORES:
					fireOnFailedToReceiveScores( moduleIdentifier, messageArguments[0] );
					break;
				case CallbackMethods.CALLBACK_FIRE_ON_ACHIEVEMENTS_RECEIVED:
				{
					List< SocialGamingManager.Achievement > achievementList = new List< SocialGamingManager.Achievement >();
					// The arguments form triples of identifier, progress and unlocked flag. For
					// example, ["a1", "40", "0", "a2", "100", "1"] yields a1 at 40 locked and a2
					// at 100 unlocked. An empty array yields an empty list.
					for ( int i = 0; i < messageArguments.Length; i += 3 )
					{
						string achievementIdentifier = messageArguments[i];
						int progress = Convert.ToInt32( messageArguments[i + 1] );
						// Only the integer 1 counts as unlocked; 0, 2 or any other number gives
						// false.
						bool isUnlocked = Convert.ToInt32( messageArguments[i + 2] ) == 1;
						achievementList.Add( new SocialGamingManager.Achievement( achievementIdentifier, progress, isUnlocked ) );
					}
					fireOnAchievementsReceived( moduleIdentifier, achievementList );
					break;
				}
				case CallbackMethods.CALLBACK_FIRE_ON_FAILED_TO_RECEIVE_ACHIEVEMENTS:
					fireOnFailedToReceiveAchievements( moduleIdentifier );
					break;
				case CallbackMethods.CALLBACK_FIRE_ON_ACHIEVEMENT_UNLOCKED:
					fireOnAchievementUnlocked( moduleIdentifier, messageArguments[0] );
					break;
				case CallbackMethods.CALLBACK_FIRE_ON_ACHIEVEMENT_SUBMITTED:
					fireOnAchievementSubmitted( moduleIdentifier, messageArguments[0] );
					break;
				case CallbackMethods.CALLBACK_FIRE_ON_FAILED_TO_SUBMIT_ACHIEVEMENT:
					fireOnFailedToSubmitAchievement( moduleIdentifier, messageArguments[0] );
					break;
				case CallbackMethods.CALLBACK_FIRE_ON_CREATE_NATIVE_REQUEST:
					fireOnCreateNativeRequest( moduleIdentifier, messageArguments[0], messageArguments[1], messageArguments[2], Convert.ToInt32( messageArguments[3] ), binaryData, Convert.ToInt32( messageArguments[4] ) == 1 );
					break;
				case CallbackMethods.CALLBACK_FIRE_ON_REQUEST_SENT:
					fireOnRequestSent( moduleIdentifier );
					break;
				case CallbackMethods.CALLBACK_FIRE_ON_FAILED_TO_SEND_REQUEST:
					fireOnFailedToSendRequest( moduleIdentifier, Convert.ToInt32( messageArguments[0] ) == 1 );
					break;
				case CallbackMethods.CALLBACK_FIRE_ON_REQUEST_ACCEPTED:
					fireOnRequestAccepted( moduleIdentifier, messageArguments[0] );
					break;
				case CallbackMethods.CALLBACK_FIRE_ON_FAILED_TO_ACCEPT_REQUEST:
					fireOnFailedToAcceptRequest( moduleIdentifier, messageArguments[0] );
					break;
				case CallbackMethods.CALLBACK_FIRE_ON_REQUEST_DISMISSED:
					fireOnRequestDismissed( moduleIdentifier, messageArguments[0] );
					break;
				case CallbackMethods.CALLBACK_FIRE_ON_FAILED_TO_DISMISS_REQUEST:
					fireOnFailedToDismissRequest( moduleIdentifier, messageArguments[0] );
					break;
				case CallbackMethods.CALLBACK_FIRE_ON_RECEIVED_REQUESTS:
					break;
				case CallbackMethods.CALLBACK_FIRE_ON_FAILED_TO_RECEIVE_REQUESTS:
					fireOnFailedToReceiveRequests( moduleIdentifier );
					break;
				case CallbackMethods.CALLBACK_FIRE_ON_REQUEST_REMOVED:
					fireOnRequestRemoved( moduleIdentifier, messageArguments[0] );
					break;
				case CallbackMethods.CALLBACK_FIRE_ON_REQUESTS_SELECTED:
					break;
				case CallbackMethods.CALLBACK_FIRE_ON_QUEST_ACCEPTED:
				{
					// As with scores, quest messages carry only an identifier, so without a
					// connector there is nothing to resolve and the message is dropped.
					SocialGamingConnector connector = GetModule( moduleIdentifier );
					if ( connector == null )
					{
						break;
					}
					SocialGamingManager.Quest quest = null;
					// A quest that is not in the cache produces no callback at all, neither
					// success nor failure.
					if ( connector.Quests.TryGetValue( messageArguments[0], out quest ) )
					{
						fireOnQuestAccepted( moduleIdentifier, quest );
					}
					break;
				}
				case CallbackMethods.CALLBACK_FIRE_ON_FAILED_TO_ACCEPT_QUEST:
					fireOnFailedToAcceptQuest( moduleIdentifier, messageArguments[0] );
					break;
				case CallbackMethods.CALLBACK_FIRE_ON_QUEST_CLAIMED:
				{
					SocialGamingConnector connector = GetModule( moduleIdentifier );
					if ( connector == null )
					{
						break;
					}
					SocialGamingManager.Quest quest = null;
					// The Quest object handed to listeners is the cached one, so its fields
					// reflect the last quest-received message, not this one.
					if ( connector.Quests.TryGetValue( messageArguments[0], out quest ) )
					{
						fireOnQuestClaimed( moduleIdentifier, quest );
					}
					break;
				}
				case CallbackMethods.CALLBACK_FIRE_ON_FAILED_TO_CLAIM_QUEST:
					// This is the same listener event that ClaimQuest raises locally for quests
					// missing from the cache.
					fireOnFailedToClaimQuest( moduleIdentifier, messageArguments[0] );
					break;
				case CallbackMethods.CALLBACK_FIRE_ON_QUEST_RECEIVED:
				{
					// There are eleven arguments at fixed positions 0 to 10, and binaryData
					// carries the reward payload.
					string questIdentifier     = messageArguments[0];
					string questTitle          = messageArguments[1];
					string questDescription    = messageArguments[2];
					string milestoneIdentifier = messageArguments[3];
					long currentProgress       = Convert.ToInt64( messageArguments[4] );
					long totalProgress         = Convert.ToInt64( messageArguments[5] );
					string iconImageUrl        = messageArguments[6];
					string bannerImageUrl      = messageArguments[7];
					// The timestamps are parsed as unsigned 64-bit values; a negative text throws
					// OverflowException. Their unit is not interpreted anywhere in this class.
					ulong startTimestamp       = Convert.ToUInt64( messageArguments[8] );
					ulong endTimestamp         = Convert.ToUInt64( messageArguments[9] );
					// The state arrives as its State position. For example, "3" becomes
					// STATE_ACCEPTED and "0" becomes STATE_UNKNOWN.
					SocialGamingManager.Quest.State questState = (SocialGamingManager.Quest.State)Convert.ToInt32( messageArguments[10] );
					// This only creates or refreshes the cache entry; listeners are not notified
					// until a quests-loaded message.
					fireOnQuestReceived( moduleIdentifier, questIdentifier, questTitle, questDescription, milestoneIdentifier, currentProgress, totalProgress, iconImageUrl, bannerImageUrl, startTimestamp, endTimestamp, questState, binaryData );
					break;
				}
				case CallbackMethods.CALLBACK_FIRE_ON_QUESTS_LOADED:
					fireOnQuestsLoaded( moduleIdentifier );
					break;
				case CallbackMethods.CALLBACK_FIRE_ON_FAILED_TO_LOAD_QUESTS:
					fireOnFailedToLoadQuests( moduleIdentifier );
					break;
				case CallbackMethods.CALLBACK_FIRE_ON_QUEST_COMPLETED:
				{
					// A completion for an unknown module or an uncached quest is dropped without
					// notice, as for accept and claim.
					SocialGamingConnector connector = GetModule( moduleIdentifier );
					if ( connector == null )
					{
						break;
					}
					SocialGamingManager.Quest quest = null;
					if ( connector.Quests.TryGetValue( messageArguments[0], out quest ) )
					{
						fireOnQuestCompleted( moduleIdentifier, quest );
					}
					break;
				}
				// Covers undefined numbers and any enum member without its own case above.
				default:
					break;
			}
		}

		/// <summary>
		/// Resolves the player identifier against the Players cache, stores the result as
		/// CurrentPlayer, and notifies listeners only when a profile was found.
		/// </summary>
		private void fireOnLogin( string moduleIdentifier, string playerIdentifier )
		{
			SocialGamingManager.PlayerProfile player = null;
			SocialGamingConnector connector = GetModule( moduleIdentifier );
			if ( connector != null )
			{
				// If the lookup misses, player is left null, so CurrentPlayer is overwritten with
				// null instead of keeping any previous player.
				connector.Players.TryGetValue( playerIdentifier, out player );
				connector.CurrentPlayer = player;
			}
			// An unknown player or a missing connector suppresses OnLogin completely; no failure
			// event is raised in its place.
			if ( player != null )
			{
				foreach ( SocialGamingManager.Delegate listener in GetDelegates( moduleIdentifier ) )
				{
					listener.OnLogin( moduleIdentifier, player );
				}
			}
		}

		/// <summary>
		/// CurrentPlayer is cleared before notifying, so listeners calling GetActivePlayer inside
		/// OnLoginFailed get null.
		/// </summary>
		private void fireOnLoginFailed( string moduleIdentifier )
		{
			SocialGamingConnector connector = GetModule( moduleIdentifier );
			if ( connector != null )
			{
				connector.CurrentPlayer = null;
			}
			foreach ( SocialGamingManager.Delegate listener in GetDelegates( moduleIdentifier ) )
			{
				listener.OnLoginFailed( moduleIdentifier );
			}
		}

		/// <summary>
		/// Listeners run before CurrentPlayer is cleared, so inside OnLogout they can still read
		/// the player who is logging out through GetActivePlayer.
		/// </summary>
		private void fireOnLogout( string moduleIdentifier )
		{
			foreach ( SocialGamingManager.Delegate listener in GetDelegates( moduleIdentifier ) )
			{
				listener.OnLogout( moduleIdentifier );
			}
			SocialGamingConnector connector = GetModule( moduleIdentifier );
			if ( connector != null )
			{
				connector.CurrentPlayer = null;
			}
		}

		/// <summary>
		/// Adds a profile to the connector's Players cache. It notifies no listener; later login
		/// and score messages refer to the profile by identifier.
		/// </summary>
		private void fireOnCreatePlayer( string moduleIdentifier, string playerIdentifier, string playerName, string avatarUrl )
		{
			SocialGamingConnector connector = GetModule( moduleIdentifier );
			if ( connector != null )
			{
				SocialGamingManager.PlayerProfile player = null;
				// An identifier seen before keeps its first profile. A repeated message with a new
				// name or avatar URL does not replace it, and Dictionary.Add would throw on the
				// duplicate key.
				if ( !connector.Players.TryGetValue( playerIdentifier, out player ) )
				{
					player = new SocialGamingManager.PlayerProfile( playerIdentifier, playerName, avatarUrl );
					connector.Players.Add( playerIdentifier, player );
				}
			}
		}

		private void fireOnImageLoaded( string moduleIdentifier, string objectIdentifier, int requestType, byte[] imageData )
		{
		}

		/// <summary>
		/// Pure notifier. Which listeners are called depends entirely on what GetDelegates returns
		/// for the module identifier.
		/// </summary>
		private void fireOnSocialGamingUIClosed( string moduleIdentifier )
		{
			foreach ( SocialGamingManager.Delegate listener in GetDelegates( moduleIdentifier ) )
			{
				listener.OnSocialGamingUIClosed( moduleIdentifier );
			}
		}

		/// <summary>
		/// Like the other notifiers below, this one passes the parsed message values to each
		/// listener without changing any connector state.
		/// </summary>
		private void fireOnScoreSubmitted( string moduleIdentifier, string leaderboardIdentifier, long score )
		{
			foreach ( SocialGamingManager.Delegate listener in GetDelegates( moduleIdentifier ) )
			{
				listener.OnScoreSubmitted( moduleIdentifier, leaderboardIdentifier, score );
			}
		}

		private void fireOnFailedToSubmitScore( string moduleIdentifier, string leaderboardIdentifier, long score )
		{
			foreach ( SocialGamingManager.Delegate listener in GetDelegates( moduleIdentifier ) )
			{
				listener.OnFailedToSubmitScore( moduleIdentifier, leaderboardIdentifier, score );
			}
		}

		/// <summary>
		/// All listeners receive the same List instance, so a listener that changes it changes what
		/// later listeners see.
		/// </summary>
		private void fireOnScoresReceived( string moduleIdentifier, string leaderboardIdentifier, List< SocialGamingManager.ScoreEntry > scoreList )
		{
			foreach ( SocialGamingManager.Delegate listener in GetDelegates( moduleIdentifier ) )
			{
				listener.OnScoresReceived( moduleIdentifier, leaderboardIdentifier, scoreList );
			}
		}

		private void fireOnFailedToReceiveScores( string moduleIdentifier, string leaderboardIdentifier )
		{
			foreach ( SocialGamingManager.Delegate listener in GetDelegates( moduleIdentifier ) )
			{
				listener.OnFailedToReceiveScores( moduleIdentifier, leaderboardIdentifier );
			}
		}

		/// <summary>
		/// The same shared-list rule as for scores applies: one achievement list is given to every
		/// listener in turn.
		/// </summary>
		private void fireOnAchievementsReceived( string moduleIdentifier, List< SocialGamingManager.Achievement > achievementList )
		{
			foreach ( SocialGamingManager.Delegate listener in GetDelegates( moduleIdentifier ) )
			{
				listener.OnAchievementsReceived( moduleIdentifier, achievementList );
			}
		}

		private void fireOnFailedToReceiveAchievements( string moduleIdentifier )
		{
			foreach ( SocialGamingManager.Delegate listener in GetDelegates( moduleIdentifier ) )
			{
				listener.OnFailedToReceiveAchievements( moduleIdentifier );
			}
		}

		private void fireOnAchievementUnlocked( string moduleIdentifier, string achievementIdentifier )
		{
			foreach ( SocialGamingManager.Delegate listener in GetDelegates( moduleIdentifier ) )
			{
				listener.OnAchievementUnlocked( moduleIdentifier, achievementIdentifier );
			}
		}

		private void fireOnAchievementSubmitted( string moduleIdentifier, string achievementIdentifier )
		{
			foreach ( SocialGamingManager.Delegate listener in GetDelegates( moduleIdentifier ) )
			{
				listener.OnAchievementSubmitted( moduleIdentifier, achievementIdentifier );
			}
		}

		private void fireOnFailedToSubmitAchievement( string moduleIdentifier, string achievementIdentifier )
		{
			foreach ( SocialGamingManager.Delegate listener in GetDelegates( moduleIdentifier ) )
			{
				listener.OnFailedToSubmitAchievement( moduleIdentifier, achievementIdentifier );
			}
		}

		private void fireOnCreateNativeRequest( string moduleIdentifier, string requestIdentifier, string sender, string receiver, int requestType, byte[] requestData, bool isConsumed )
		{
		}

		private void fireOnRequestSent( string moduleIdentifier )
		{
		}

		private void fireOnFailedToSendRequest( string moduleIdentifier, bool userCancelled )
		{
		}

		private void fireOnRequestAccepted( string moduleIdentifier, string requestIdentifier )
		{
		}

		private void fireOnFailedToAcceptRequest( string moduleIdentifier, string requestIdentifier )
		{
		}

		private void fireOnRequestDismissed( string moduleIdentifier, string requestIdentifier )
		{
		}

		private void fireOnFailedToDismissRequest( string moduleIdentifier, string requestIdentifier )
		{
		}

		private void fireOnReceivedRequests( string moduleIdentifier, List< SocialGamingManager.Request > requestList )
		{
		}

		private void fireOnFailedToReceiveRequests( string moduleIdentifier )
		{
		}

		private void fireOnRequestReceived( string moduleIdentifier, SocialGamingManager.Request request )
		{
		}

		private void fireOnRequestRemoved( string moduleIdentifier, string requestIdentifier )
		{
		}

		private void fireOnRequestsSelected( string moduleIdentifier, List< SocialGamingManager.Request > requests, bool silent )
		{
		}

		/// <summary>
		/// The quest passed on is the cached instance from connector.Quests, shared with every
		/// other holder of that quest.
		/// </summary>
		private void fireOnQuestAccepted( string moduleIdentifier, SocialGamingManager.Quest quest )
		{
			foreach ( SocialGamingManager.Delegate listener in GetDelegates( moduleIdentifier ) )
			{
				listener.OnQuestAccepted( moduleIdentifier, quest );
			}
		}

		private void fireOnFailedToAcceptQuest( string moduleIdentifier, string questIdentifier )
		{
			foreach ( SocialGamingManager.Delegate listener in GetDelegates( moduleIdentifier ) )
			{
				listener.OnFailedToAcceptQuest( moduleIdentifier, questIdentifier );
			}
		}

		private void fireOnQuestClaimed( string moduleIdentifier, SocialGamingManager.Quest quest )
		{
			foreach ( SocialGamingManager.Delegate listener in GetDelegates( moduleIdentifier ) )
			{
				listener.OnQuestClaimed( moduleIdentifier, quest );
			}
		}

		/// <summary>
		/// Reached from two paths: ClaimQuest when the quest is not cached, and a failure message
		/// from the native side.
		/// </summary>
		private void fireOnFailedToClaimQuest( string moduleIdentifier, string questIdentifier )
		{
			foreach ( SocialGamingManager.Delegate listener in GetDelegates( moduleIdentifier ) )
			{
				listener.OnFailedToClaimQuest( moduleIdentifier, questIdentifier );
			}
		}

		/// <summary>
		/// Creates or refreshes the cached Quest for this identifier. Later accept, claim and
		/// complete messages depend on finding the quest here.
		/// </summary>
		private void fireOnQuestReceived( string moduleIdentifier, string questIdentifier, string questTitle, string questDescription, string milestoneIdentifier, long currentProgress, long totalProgress, string iconImageUrl, string bannerImageUrl, ulong startTimestamp, ulong endTimestamp, SocialGamingManager.Quest.State questState, byte[] rewardData )
		{
			SocialGamingConnector connector = GetModule( moduleIdentifier );
			if ( connector != null )
			{
				SocialGamingManager.Quest quest = null;
				// The first message for an identifier builds the Quest and adds it to the cache;
				// later ones update the existing object, so references held by listeners see the
				// new values.
				if ( !connector.Quests.TryGetValue( questIdentifier, out quest ) )
				{
					quest = new SocialGamingManager.Quest( questIdentifier, questTitle, questDescription, milestoneIdentifier, currentProgress, totalProgress, iconImageUrl, bannerImageUrl, startTimestamp, endTimestamp, questState, rewardData );
					connector.Quests.Add( questIdentifier, quest );
				}
				else
				{
					// updateQuest leaves the identifier, icon URL, banner URL and both timestamps
					// as they were first received.
					quest.updateQuest( questTitle, questDescription, milestoneIdentifier, currentProgress, totalProgress, questState, rewardData );
				}
			}
		}

		/// <summary>
		/// Hands listeners every quest currently cached for the connector, not only those sent
		/// since the last load. Without a connector, no listener is notified.
		/// </summary>
		private void fireOnQuestsLoaded( string moduleIdentifier )
		{
			SocialGamingConnector connector = GetModule( moduleIdentifier );
			if ( connector != null )
			{
				// The values are copied into a new list, so later cache changes do not alter it.
				// Its order follows Dictionary enumeration, which the code does not define.
				List< SocialGamingManager.Quest > questList = new List< SocialGamingManager.Quest >();
				foreach ( SocialGamingManager.Quest quest in connector.Quests.Values )
				{
					questList.Add( quest );
				}
				foreach ( SocialGamingManager.Delegate listener in GetDelegates( moduleIdentifier ) )
				{
					listener.OnQuestsLoaded( moduleIdentifier, questList );
				}
			}
		}

		private void fireOnFailedToLoadQuests( string moduleIdentifier )
		{
			foreach ( SocialGamingManager.Delegate listener in GetDelegates( moduleIdentifier ) )
			{
				listener.OnFailedToLoadQuests( moduleIdentifier );
			}
		}

		/// <summary>
		/// Called only after the quest was found in the cache, so quest is never null here.
		/// </summary>
		private void fireOnQuestCompleted( string moduleIdentifier, SocialGamingManager.Quest quest )
		{
			foreach ( SocialGamingManager.Delegate listener in GetDelegates( moduleIdentifier ) )
			{
				listener.OnQuestCompleted( moduleIdentifier, quest );
			}
		}

		#endregion

		#region Delegates and enums

		/// <summary>
		/// Listener callbacks raised by the fire methods. Each receives the module identifier, so
		/// one listener can serve several modules.
		/// </summary>
		public interface Delegate
		{
			void                                    OnLogin( string moduleIdentifier, SocialGamingManager.PlayerProfile player );
			void                                    OnLoginFailed( string moduleIdentifier );
			void                                    OnLogout( string moduleIdentifier );
			void                                    OnScoreSubmitted( string moduleIdentifier, string leaderboardIdentifier, long score );
			void                                    OnFailedToSubmitScore( string moduleIdentifier, string leaderboardIdentifier, long score );
			void                                    OnScoresReceived( string moduleIdentifier, string leaderboardIdentifier, List< SocialGamingManager.ScoreEntry > scoreList );
			void                                    OnFailedToReceiveScores( string moduleIdentifier, string leaderboardIdentifier );
			void                                    OnAchievementsReceived( string moduleIdentifier, List< SocialGamingManager.Achievement > achievementList );
			void                                    OnFailedToReceiveAchievements( string moduleIdentifier );
			void                                    OnAchievementUnlocked( string moduleIdentifier, string achievementIdentifier );
			void                                    OnAchievementSubmitted( string moduleIdentifier, string achievementIdentifier );
			void                                    OnFailedToSubmitAchievement( string moduleIdentifier, string achievementIdentifier );
			void                                    OnQuestsLoaded( string moduleIdentifier, List< SocialGamingManager.Quest > questList );
			void                                    OnFailedToLoadQuests( string moduleIdentifier );
			void                                    OnQuestAccepted( string moduleIdentifier, SocialGamingManager.Quest quest );
			void                                    OnFailedToAcceptQuest( string moduleIdentifier, string questIdentifier );
			void                                    OnQuestCompleted( string moduleIdentifier, SocialGamingManager.Quest quest );
			void                                    OnQuestClaimed( string moduleIdentifier, SocialGamingManager.Quest quest );
			void                                    OnFailedToClaimQuest( string moduleIdentifier, string questIdentifier );
			void                                    OnSocialGamingUIClosed( string moduleIdentifier );
		}

		/// <summary>
		/// The positions 0 to 2 are what RequestScores and ShowLeaderboard send down as integers,
		/// so reordering changes the meaning on the native side.
		/// </summary>
		public enum LeaderboardContext
		{
			GLOBAL,
			FRIENDS,
			USER_ONLY
		}

		/// <summary>
		/// The positions 0 to 4 are sent as integers, with DAY as 0 and COMPLETE as 4.
		/// </summary>
		public enum LeaderboardTimescope
		{
			DAY,
			WEEK,
			MONTH,
			YEAR,
			COMPLETE
		}

		/// <summary>
		/// The message identifiers of OnNativeMessageReceived map to these members by implicit
		/// position, counted from 0. The sender must use identical numbers, so inserting or
		/// reordering a member shifts every later message.
		/// </summary>
		private enum CallbackMethods
		{
			/// <summary>
			/// Position 0.
			/// </summary>
			CALLBACK_FIRE_ON_LOGIN,
			CALLBACK_FIRE_ON_LOGIN_FAILED,
			CALLBACK_FIRE_ON_LOGOUT,
			CALLBACK_FIRE_ON_CREATE_PLAYER,
			CALLBACK_FIRE_ON_IMAGE_LOADED,
			CALLBACK_FIRE_ON_SOCIAL_GAMING_UI_CLOSED,
			CALLBACK_FIRE_ON_SCORE_SUBMITTED,
			CALLBACK_FIRE_ON_FAILED_TO_SUBMIT_SCORE,
			CALLBACK_FIRE_ON_SCORES_RECEIVED,
			CALLBACK_FIRE_ON_FAILED_TO_RECEIVE_SCORES,
			CALLBACK_FIRE_ON_ACHIEVEMENTS_RECEIVED,
			CALLBACK_FIRE_ON_FAILED_TO_RECEIVE_ACHIEVEMENTS,
			CALLBACK_FIRE_ON_ACHIEVEMENT_UNLOCKED,
			CALLBACK_FIRE_ON_ACHIEVEMENT_SUBMITTED,
			CALLBACK_FIRE_ON_FAILED_TO_SUBMIT_ACHIEVEMENT,
			CALLBACK_FIRE_ON_CREATE_NATIVE_REQUEST,
			CALLBACK_FIRE_ON_REQUEST_SENT,
			CALLBACK_FIRE_ON_FAILED_TO_SEND_REQUEST,
			CALLBACK_FIRE_ON_REQUEST_ACCEPTED,
			CALLBACK_FIRE_ON_FAILED_TO_ACCEPT_REQUEST,
			CALLBACK_FIRE_ON_REQUEST_DISMISSED,
			CALLBACK_FIRE_ON_FAILED_TO_DISMISS_REQUEST,
			CALLBACK_FIRE_ON_RECEIVED_REQUESTS,
			CALLBACK_FIRE_ON_FAILED_TO_RECEIVE_REQUESTS,
			CALLBACK_FIRE_ON_REQUEST_RECEIVED,
			CALLBACK_FIRE_ON_REQUEST_REMOVED,
			CALLBACK_FIRE_ON_REQUESTS_SELECTED,
			CALLBACK_FIRE_ON_QUEST_ACCEPTED,
			CALLBACK_FIRE_ON_FAILED_TO_ACCEPT_QUEST,
			CALLBACK_FIRE_ON_QUEST_CLAIMED,
			CALLBACK_FIRE_ON_FAILED_TO_CLAIM_QUEST,
			CALLBACK_FIRE_ON_QUEST_RECEIVED,
			CALLBACK_FIRE_ON_QUESTS_LOADED,
			CALLBACK_FIRE_ON_FAILED_TO_LOAD_QUESTS,
			/// <summary>
			/// Position 34, the last of the 35 members.
			/// </summary>
			CALLBACK_FIRE_ON_QUEST_COMPLETED
		};

		#endregion

		#region Data Objects

		/// <summary>
		/// Built once per identifier by fireOnCreatePlayer and never changed afterwards, because
		/// the setters are private and nothing in this class replaces a cached profile.
		/// </summary>
		public class PlayerProfile
		{
			public PlayerProfile( string playerIdentifier, string playerName, string avatarUrl )
			{
				PlayerIdentifier = playerIdentifier;
				PlayerName = playerName;
				AvatarUrl = avatarUrl;
			}

			public string PlayerIdentifier  { get; private set; }
			public string PlayerName        { get; private set; }
			public string AvatarUrl         { get; private set; }
		}

		/// <summary>
		/// Holds a reference to the cached PlayerProfile rather than a copy, paired with the parsed
		/// score.
		/// </summary>
		public class ScoreEntry
		{
			public ScoreEntry( SocialGamingManager.PlayerProfile profile, long score )
			{
				Player = profile;
				Score = score;
			}

			public long                             Score   { get; private set; }
			public SocialGamingManager.PlayerProfile  Player  { get; private set; }
		}

		/// <summary>
		/// Built from one argument triple. Progress is the parsed integer, and IsUnlocked is true
		/// only for a flag of 1.
		/// </summary>
		public class Achievement
		{
			public Achievement( string achievementIdentifier, int progress, bool isUnlocked )
			{
				AchievementIdentifier = achievementIdentifier;
				Progress = progress;
				IsUnlocked = isUnlocked;
			}

			public string   AchievementIdentifier   { get; private set; }
			public int      Progress                { get; private set; }
			public bool     IsUnlocked              { get; private set; }
		}

		public class Request
		{
			public Request()
			{

			}
		}

		/// <summary>
		/// Cached per identifier in a connector's Quests dictionary. It is created by its
		/// constructor on the first quest-received message and refreshed in place by updateQuest
		/// afterwards.
		/// </summary>
		public class Quest
		{
			// wide range of possible states, in case the backends are siginificantly different,
			// but all filters are returned as boolean values from the server. Be aware that a
			// quest should never be in the same state as another one at the same time.
			public enum State
			{
				/// <summary>
				/// Position 0. The state number parsed from argument 10 selects members by these
				/// positions, up to STATE_FAILED at 7.
				/// </summary>
				STATE_UNKNOWN,
				STATE_UPCOMING,
				STATE_OPEN,
				STATE_ACCEPTED,
				STATE_COMPLETED,
				STATE_CLAIMED,
				STATE_EXPIRED,
				STATE_FAILED
			}

			/**
			 * Constructs a quest object.
			 *
			 * @param questId The id from the service side identifying the quest
			 * @param name Quest name/title
			 * @param description Quest description
			 * @param milestoneId The current milestone of the quest
			 * @param currentProgress Current progress of the quest
			 * @param totalProgress Total progress when quest is completed
			 * @param iconImageUrl Small icon image that can be displayed in a quest list cell or similar
			 * @param bannerImageUrl Large banner image that can be displayed in the background of a detailed quest info view
			 * @param startTimestamp Start time when the quest is active and can be accepted/joined
			 * @param endTimestamp When the quest ends and has to be completed
			 * @param state The current quest state (accepted, open, ...)
			 * @param rewardData Custom payload for more information about the reward (like inventory items and so on)
			 */
			public Quest( string questId, string name, string description, string milestoneId, long currentProgress, long totalProgress, string iconImageUrl, string bannerImageUrl, ulong startTimestamp, ulong endTimestamp, State state, byte[] rewardData )
			{
				// Stores every value exactly as parsed, with no validation. For example,
				// currentProgress may exceed totalProgress.
				QuestIdentifier     = questId;
				QuestName           = name;
				QuestDescription    = description;
				MilestoneIdentifier = milestoneId;
				CurrentProgress     = currentProgress;
				TotalProgress       = totalProgress;
				IconImageUrl        = iconImageUrl;
				BannerImageUrl      = bannerImageUrl;
				StartTimestamp      = startTimestamp;
				EndTimeStame        = endTimestamp;
				QuestState          = state;
				RewardData          = rewardData;
			}

			/// <summary>
			/// The identifier is set only in the constructor and never changes; it is also the key
			/// of the quest in the Quests cache.
			/// </summary>
			public string           QuestIdentifier     { get; private set; }
			public string           QuestName           { get; private set; }
			public string           QuestDescription    { get; private set; }
			public string           MilestoneIdentifier { get; private set; }
			public long             CurrentProgress     { get; private set; }
			public long             TotalProgress       { get; private set; }
			public string           IconImageUrl        { get; private set; }
			public string           BannerImageUrl      { get; private set; }
			public ulong            StartTimestamp      { get; private set; }
			public ulong            EndTimeStame        { get; private set; }
			public State            QuestState          { get; private set; }
			public byte[]           RewardData          { get; private set; }

			/**
			 * Updates more volatile quest fields when a new quest is received by the backend
			 *
			 * @param name The quest title
			 * @param description The quest description
			 * @param milestoneId The current milestone of the quest
			 * @param currentProgress Current progress of the quest
			 * @param totalProgress Total progress when quest is completed
			 * @param state The current quest state (accepted, open, ...)
			 * @param rewardData Custom payload for more information about the reward (like inventory items and so on)
			 */
			public void updateQuest( string name, string description, string milestoneId, long currentProgress, long totalProgress, State state, byte[] rewardData )
			{
				// Overwrites seven fields in place, including RewardData, which is replaced by the
				// new message's binaryData array.
				QuestName           = name;
				QuestDescription    = description;
				MilestoneIdentifier = milestoneId;
				CurrentProgress     = currentProgress;
				TotalProgress       = totalProgress;
				QuestState          = state;
				RewardData          = rewardData;
			}
		}

		#endregion
	}
}
