/*
 * Forwards the static events raised by GoogleGPGSAgent to a Unity component that, when debug mode
 * is on, writes each callback and its arguments to the Unity console. Awake runs once per
 * component. It reads the debug flag, hands this GameObject to GoogleGPGSAgent.RetainGameObject
 * with a static flag shared by every instance of the class, and then calls GoogleGPGS.Instance().
 * OnEnable subscribes one handler per agent event and OnDisable removes the same set, so the
 * handlers run only between those two calls. Each handler only logs, and with _debug false every
 * one of them returns without doing anything.
 */
using UnityEngine;
using System.Collections.Generic;

public class GoogleGPGSListener : MonoBehaviour
{
	/// <summary>
	/// Static, so one value is shared by every GoogleGPGSListener in the process rather than kept
	/// per component. It is passed by reference to RetainGameObject, which can therefore read it
	/// and change it for all instances at once.
	/// </summary>
	private static bool _instanceFound = false;
	/// <summary>
	/// Per-instance logging switch, set once in Awake. It starts false, so every handler below
	/// stays silent unless RetrieveDebugMode sets it to true.
	/// </summary>
	private bool _debug = false;

	// # Events

	void Awake()
	{
		// The debug flag is read first. Unity runs Awake before the first OnEnable of an active
		// component, so _debug is settled before any handler is subscribed and able to fire.
		// RetainGameObject below receives the run-time type name from GetType(), so a subclass
		// would pass its own name rather than this class's.
		GoogleGPGSAgent.RetrieveDebugMode(ref _debug);

		/////////////////////////////////////////////////

		GoogleGPGSAgent.RetainGameObject(ref _instanceFound, this.gameObject, this.GetType().ToString ());

		/////////////////////////////////////////////////

		// Initialize Google Play Game Services.
		GoogleGPGS.Instance ();
	}

	/// <summary>
	/// Subscribes this component's handlers to the agent's static events. Because the events are
	/// static, the agent keeps a reference to this component until OnDisable removes each handler.
	/// Unity pairs OnEnable with OnDisable, which keeps every handler subscribed at most once; a
	/// second += without a matching -= would make that handler run twice per event.
	/// </summary>
	void OnEnable()
	{
		/////////////////////////////////////////////////

		GoogleGPGSAgent.OnInitializationCompleted += OnInitializationCompleted;
		// Each handler must match its event's delegate signature, or the compiler rejects the +=.
		// For example, OnInitializationFailed takes the error string, while
		// OnInitializationCompleted takes nothing.
		GoogleGPGSAgent.OnInitializationFailed += OnInitializationFailed;

		/////////////////////////////////////////////////

		GoogleGPGSAgent.OnUserLoggedIn += OnUserLoggedIn;
		// Login failure and user-info failure carry only an error string. OnUserInfoArrived
		// receives a GooglePlayerInfo object, which is read field by field only when logging.
		GoogleGPGSAgent.OnUserFailedToLogIn += OnUserFailedToLogIn;
		GoogleGPGSAgent.OnUserLoggedOut += OnUserLoggedOut;
		GoogleGPGSAgent.OnUserInfoArrived += OnUserInfoArrived;
		GoogleGPGSAgent.OnFailedToGetUserInfo += OnFailedToGetUserInfo;

		/////////////////////////////////////////////////

		GoogleGPGSAgent.OnLeaderboardMetadataLoaded += OnLeaderboardMetadataLoaded;
		GoogleGPGSAgent.OnFailedToLoadLeaderboardMetadata += OnFailedToLoadLeaderboardMetadata;

		// Scores arrive in two forms, each with its own failure event: the whole list for a
		// leaderboard here, and the current player's single entry on the next pair.
		GoogleGPGSAgent.OnLeaderboardScoresLoaded += OnLeaderboardScoresLoaded;
		GoogleGPGSAgent.OnFailedToLoadLeaderboardScores += OnFailedToLoadLeaderboardScores;

		GoogleGPGSAgent.OnCurrentPlayerLeaderboardScoreLoaded += OnCurrentPlayerLeaderboardScoreLoaded;
		GoogleGPGSAgent.OnFailedToLoadCurrentPlayerLeaderboardScore += OnFailedToLoadCurrentPlayerLeaderboardScore;

		GoogleGPGSAgent.OnScoreSubmitted += OnScoreSubmitted;
		GoogleGPGSAgent.OnFailedToSubmitScore += OnFailedToSubmitScore;

		GoogleGPGSAgent.OnLeaderboardsDismissed += OnLeaderboardsDismissed;
		GoogleGPGSAgent.OnFailedToShowLeaderboards += OnFailedToShowLeaderboards;

		/////////////////////////////////////////////////

		GoogleGPGSAgent.OnAchievementsLoaded += OnAchievementsLoaded;
		GoogleGPGSAgent.OnFailedToLoadAchievements += OnFailedToLoadAchievements;

		// Unlock and increment results are reported by achievement id only, with no step counts or
		// state attached.
		GoogleGPGSAgent.OnAchievementUnlocked += OnAchievementUnlocked;
		GoogleGPGSAgent.OnFailedToUnlockAchievement += OnFailedToUnlockAchievement;

		GoogleGPGSAgent.OnAchievementIncremented += OnAchievementIncremented;
		GoogleGPGSAgent.OnFailedToIncrementAchievement += OnFailedToIncrementAchievement;

		GoogleGPGSAgent.OnAchievementsDismissed += OnAchievementsDismissed;
		GoogleGPGSAgent.OnFailedToShowAchievements += OnFailedToShowAchievements;

		/////////////////////////////////////////////////

		GoogleGPGSAgent.OnInvitationReceived += OnInvitationReceived;
		// Invitation accept and decline identify the inviter by participant id, while removal
		// identifies the invitation by its id.
		GoogleGPGSAgent.OnInvitationAccepted += OnInvitationAccepted;
		GoogleGPGSAgent.OnInvitationDeclined += OnInvitationDeclined;
		GoogleGPGSAgent.OnInvitationRemoved += OnInvitationRemoved;
		GoogleGPGSAgent.OnInvitationInboxDismissed += OnInvitationInboxDismissed;
		GoogleGPGSAgent.OnFailedToShowInvitationInbox += OnFailedToShowInvitationInbox;

		GoogleGPGSAgent.OnQuickGameStarted += OnQuickGameStarted;
		GoogleGPGSAgent.OnFailedToStartQuickGame += OnFailedToStartQuickGame;

		GoogleGPGSAgent.OnPlayersInvitedToRoom += OnPlayersInvitedToRoom;
		GoogleGPGSAgent.OnFailedToInvitePlayersToRoom += OnFailedToInvitePlayersToRoom;

		// Room lifecycle events carry a room id plus the participant list. The peer events also
		// carry a list of peer id strings.
		GoogleGPGSAgent.OnConnectedToRoom += OnConnectedToRoom;
		GoogleGPGSAgent.OnDisconnectedFromRoom += OnDisconnectedFromRoom;
		GoogleGPGSAgent.OnPeerDeclined += OnPeerDeclined;
		GoogleGPGSAgent.OnPeerInvitedToRoom += OnPeerInvitedToRoom;
		GoogleGPGSAgent.OnPeerJoined += OnPeerJoined;
		GoogleGPGSAgent.OnPeerLeft += OnPeerLeft;
		GoogleGPGSAgent.OnPeersConnected += OnPeersConnected;
		GoogleGPGSAgent.OnPeersDisconnected += OnPeersDisconnected;
		// P2P events carry only a single peer participant id, with no room id or participant list.
		GoogleGPGSAgent.OnP2PConnected += OnP2PConnected;
		GoogleGPGSAgent.OnP2PDisconnected += OnP2PDisconnected;
		GoogleGPGSAgent.OnRoomAutoMatching += OnRoomAutoMatching;
		GoogleGPGSAgent.OnRoomConnecting += OnRoomConnecting;
		GoogleGPGSAgent.OnGameReadyToStart += OnGameReadyToStart;

		// Reliable and unreliable sends each report broadcast and per-recipient outcomes
		// separately. Per-recipient reliable events carry one id, while unreliable ones carry a
		// list of ids.
		GoogleGPGSAgent.OnReliabeMessageBroadcasted += OnReliabeMessageBroadcasted;
		GoogleGPGSAgent.OnFailedToBroadcastReliableMessage += OnFailedToBroadcastReliableMessage;
		GoogleGPGSAgent.OnReliableMessageSent += OnReliableMessageSent;
		GoogleGPGSAgent.OnFailedToSendReliableMessage += OnFailedToSendReliableMessage;

		GoogleGPGSAgent.OnUnreliableMessageBroadcasted += OnUnreliableMessageBroadcasted;
		GoogleGPGSAgent.OnFailedToBroadcastUnreliableMessage += OnFailedToBroadcastUnreliableMessage;
		GoogleGPGSAgent.OnUnreliableMessageSent += OnUnreliableMessageSent;
		GoogleGPGSAgent.OnFailedToSendUnreliableMessage += OnFailedToSendUnreliableMessage;

		// Incoming data arrives as a raw byte array together with the sender's participant id.
		GoogleGPGSAgent.OnMessageReceived += OnMessageReceived;

		/////////////////////////////////////////////////

		GoogleGPGSAgent.OnDataSavedToCloud += OnDataSavedToCloud;
		// Cloud save, load and conflict events are all keyed by an int stateKey, which every
		// handler in that group logs first.
		GoogleGPGSAgent.OnFailedToSaveDataToCloud += OnFailedToSaveDataToCloud;

		GoogleGPGSAgent.OnDataLoadedFromCloud += OnDataLoadedFromCloud;
		GoogleGPGSAgent.OnFailedToLoadDataFromCloud += OnFailedToLoadDataFromCloud;

		GoogleGPGSAgent.OnCloudSaveConflictResolved += OnCloudSaveConflictResolved;
		GoogleGPGSAgent.OnFailedToResolveCloudSaveConflict += OnFailedToResolveCloudSaveConflict;

		/////////////////////////////////////////////////

		GoogleGPGSAgent.OnSavedGameLoaded += OnSavedGameLoaded;
		// Saved-game load delivers a byte array, while a successful save carries no arguments.
		GoogleGPGSAgent.OnFailedToLoadSavedGame += OnFailedToLoadSavedGame;

		GoogleGPGSAgent.OnGameSaved += OnGameSaved;
		GoogleGPGSAgent.OnFailedToSaveGame += OnFailedToSaveGame;
	}

	/// <summary>
	/// Removes exactly the handlers OnEnable added. Removing a delegate that is not in an event's
	/// invocation list is a no-op in C#, so this step is harmless if a handler was never added.
	/// Leaving one out would keep the static event referencing this component after it is disabled
	/// or destroyed, and that handler would keep running.
	/// </summary>
	void OnDisable()
	{
		/////////////////////////////////////////////////

		GoogleGPGSAgent.OnInitializationCompleted -= OnInitializationCompleted;
		GoogleGPGSAgent.OnInitializationFailed -= OnInitializationFailed;

		/////////////////////////////////////////////////

		GoogleGPGSAgent.OnUserLoggedIn -= OnUserLoggedIn;
		// This list must mirror OnEnable entry for entry, so a new agent event needs both a +=
		// there and a -= here.
		GoogleGPGSAgent.OnUserFailedToLogIn -= OnUserFailedToLogIn;
		GoogleGPGSAgent.OnUserLoggedOut -= OnUserLoggedOut;
		GoogleGPGSAgent.OnUserInfoArrived -= OnUserInfoArrived;
		GoogleGPGSAgent.OnFailedToGetUserInfo -= OnFailedToGetUserInfo;

		/////////////////////////////////////////////////

		GoogleGPGSAgent.OnLeaderboardMetadataLoaded -= OnLeaderboardMetadataLoaded;
		GoogleGPGSAgent.OnFailedToLoadLeaderboardMetadata -= OnFailedToLoadLeaderboardMetadata;

		GoogleGPGSAgent.OnLeaderboardScoresLoaded -= OnLeaderboardScoresLoaded;
		GoogleGPGSAgent.OnFailedToLoadLeaderboardScores -= OnFailedToLoadLeaderboardScores;

		GoogleGPGSAgent.OnCurrentPlayerLeaderboardScoreLoaded -= OnCurrentPlayerLeaderboardScoreLoaded;
		GoogleGPGSAgent.OnFailedToLoadCurrentPlayerLeaderboardScore -= OnFailedToLoadCurrentPlayerLeaderboardScore;

		GoogleGPGSAgent.OnScoreSubmitted -= OnScoreSubmitted;
		GoogleGPGSAgent.OnFailedToSubmitScore -= OnFailedToSubmitScore;

		GoogleGPGSAgent.OnLeaderboardsDismissed -= OnLeaderboardsDismissed;
		GoogleGPGSAgent.OnFailedToShowLeaderboards -= OnFailedToShowLeaderboards;

		/////////////////////////////////////////////////

		GoogleGPGSAgent.OnAchievementsLoaded -= OnAchievementsLoaded;
		GoogleGPGSAgent.OnFailedToLoadAchievements -= OnFailedToLoadAchievements;

		GoogleGPGSAgent.OnAchievementUnlocked -= OnAchievementUnlocked;
		GoogleGPGSAgent.OnFailedToUnlockAchievement -= OnFailedToUnlockAchievement;

		GoogleGPGSAgent.OnAchievementIncremented -= OnAchievementIncremented;
		GoogleGPGSAgent.OnFailedToIncrementAchievement -= OnFailedToIncrementAchievement;

		GoogleGPGSAgent.OnAchievementsDismissed -= OnAchievementsDismissed;
		GoogleGPGSAgent.OnFailedToShowAchievements -= OnFailedToShowAchievements;

		/////////////////////////////////////////////////

		GoogleGPGSAgent.OnInvitationReceived -= OnInvitationReceived;
		GoogleGPGSAgent.OnInvitationAccepted -= OnInvitationAccepted;
		GoogleGPGSAgent.OnInvitationDeclined -= OnInvitationDeclined;
		GoogleGPGSAgent.OnInvitationRemoved -= OnInvitationRemoved;
		GoogleGPGSAgent.OnInvitationInboxDismissed -= OnInvitationInboxDismissed;
		GoogleGPGSAgent.OnFailedToShowInvitationInbox -= OnFailedToShowInvitationInbox;

		GoogleGPGSAgent.OnQuickGameStarted -= OnQuickGameStarted;
		GoogleGPGSAgent.OnFailedToStartQuickGame -= OnFailedToStartQuickGame;

		GoogleGPGSAgent.OnPlayersInvitedToRoom -= OnPlayersInvitedToRoom;
		GoogleGPGSAgent.OnFailedToInvitePlayersToRoom -= OnFailedToInvitePlayersToRoom;

		GoogleGPGSAgent.OnConnectedToRoom -= OnConnectedToRoom;
		GoogleGPGSAgent.OnDisconnectedFromRoom -= OnDisconnectedFromRoom;
		GoogleGPGSAgent.OnPeerDeclined -= OnPeerDeclined;
		GoogleGPGSAgent.OnPeerInvitedToRoom -= OnPeerInvitedToRoom;
		GoogleGPGSAgent.OnPeerJoined -= OnPeerJoined;
		GoogleGPGSAgent.OnPeerLeft -= OnPeerLeft;
		GoogleGPGSAgent.OnPeersConnected -= OnPeersConnected;
		GoogleGPGSAgent.OnPeersDisconnected -= OnPeersDisconnected;
		GoogleGPGSAgent.OnP2PConnected -= OnP2PConnected;
		GoogleGPGSAgent.OnP2PDisconnected -= OnP2PDisconnected;
		GoogleGPGSAgent.OnRoomAutoMatching -= OnRoomAutoMatching;
		GoogleGPGSAgent.OnRoomConnecting -= OnRoomConnecting;
		GoogleGPGSAgent.OnGameReadyToStart -= OnGameReadyToStart;

		GoogleGPGSAgent.OnReliabeMessageBroadcasted -= OnReliabeMessageBroadcasted;
		GoogleGPGSAgent.OnFailedToBroadcastReliableMessage -= OnFailedToBroadcastReliableMessage;
		GoogleGPGSAgent.OnReliableMessageSent -= OnReliableMessageSent;
		GoogleGPGSAgent.OnFailedToSendReliableMessage -= OnFailedToSendReliableMessage;

		GoogleGPGSAgent.OnUnreliableMessageBroadcasted -= OnUnreliableMessageBroadcasted;
		GoogleGPGSAgent.OnFailedToBroadcastUnreliableMessage -= OnFailedToBroadcastUnreliableMessage;
		GoogleGPGSAgent.OnUnreliableMessageSent -= OnUnreliableMessageSent;
		GoogleGPGSAgent.OnFailedToSendUnreliableMessage -= OnFailedToSendUnreliableMessage;

		GoogleGPGSAgent.OnMessageReceived -= OnMessageReceived;

		/////////////////////////////////////////////////

		GoogleGPGSAgent.OnDataSavedToCloud -= OnDataSavedToCloud;
		GoogleGPGSAgent.OnFailedToSaveDataToCloud -= OnFailedToSaveDataToCloud;

		GoogleGPGSAgent.OnDataLoadedFromCloud -= OnDataLoadedFromCloud;
		GoogleGPGSAgent.OnFailedToLoadDataFromCloud -= OnFailedToLoadDataFromCloud;

		GoogleGPGSAgent.OnCloudSaveConflictResolved -= OnCloudSaveConflictResolved;
		GoogleGPGSAgent.OnFailedToResolveCloudSaveConflict -= OnFailedToResolveCloudSaveConflict;

		/////////////////////////////////////////////////

		GoogleGPGSAgent.OnSavedGameLoaded -= OnSavedGameLoaded;
		GoogleGPGSAgent.OnFailedToLoadSavedGame -= OnFailedToLoadSavedGame;

		GoogleGPGSAgent.OnGameSaved -= OnGameSaved;
		GoogleGPGSAgent.OnFailedToSaveGame -= OnFailedToSaveGame;
	}

	/////////////////////////////////////////////////

	void OnInitializationCompleted()
	{
		// Every handler in this class has this shape: the whole body sits under the _debug check,
		// so with logging off the callback returns at once. The message prefix comes from
		// GetType() at run time.
		if (_debug)
		{
			Debug.Log (this.GetType().ToString() + " - OnInitializationCompleted() Fired.");
		}
	}

	void OnInitializationFailed(string err)
	{
		if (_debug)
		{
			// err is appended as it stands. A null error string prints as nothing after "Error: "
			// because C# string concatenation treats null as empty.
			Debug.Log (this.GetType().ToString() + " - OnInitializationFailed() Fired. Error: " + err);
		}
	}

	/////////////////////////////////////////////////

	void OnUserLoggedIn()
	{
		if (_debug)
		{
			Debug.Log (this.GetType().ToString() + " - OnUserLoggedIn() Fired.");
		}
	}

	void OnUserFailedToLogIn(string err)
	{
		if (_debug)
		{
			Debug.Log (this.GetType().ToString() + " - OnUserFailedToLogIn() Fired. Error: " + err);
		}
	}

	void OnUserLoggedOut()
	{
		if (_debug)
		{
			Debug.Log (this.GetType().ToString() + " - OnUserLoggedOut() Fired.");
		}
	}

	void OnUserInfoArrived(GooglePlayerInfo userInfo)
	{
		if (_debug)
		{
			// Logs every profile field in one line. Any null field prints as empty text, but
			// userInfo itself must be non-null when _debug is on, because its fields are read
			// directly.
			Debug.Log (this.GetType().ToString() + " - OnUserInfoArrived Fired. id -> " + userInfo.id
				+ ", userName -> " + userInfo.userName
				+ ", firstName -> " + userInfo.firstName
				+ ", middleName -> " + userInfo.middleName
				+ ", lastName -> " + userInfo.lastName
				+ ", name -> " + userInfo.name
				+ ", gender -> " + userInfo.gender
				+ ", email -> " + userInfo.email
				+ ", locale -> " + userInfo.locale
				+ ", birthday -> " + userInfo.birthday
				+ ", link -> " + userInfo.link
				+ ", country -> " + userInfo.country
				+ ", state -> " + userInfo.state
				+ ", city -> " + userInfo.city
				+ ", profilePicture -> " + userInfo.profilePicture);
		}
	}

	void OnFailedToGetUserInfo(string err)
	{
		if (_debug)
		{
			Debug.Log (this.GetType().ToString() + " - OnFailedToGetUserInfo() Fired. Error: " + err);
		}
	}

	/////////////////////////////////////////////////

	void OnLeaderboardMetadataLoaded(string leaderboardId, GoogleLeaderboardInfo leaderboardInfo)
	{
		if (_debug)
		{
			// Every value here is read from the leaderboardInfo object, so leaderboardInfo must be
			// non-null whenever _debug is true. scoreOrder prints through its ToString form.
			Debug.Log (this.GetType().ToString()
				+ " - OnLeaderboardMetadataLoaded Fired. leaderboardInfo.leaderboardId -> " + leaderboardInfo.leaderboardId
				+ ", leaderboardInfo.displayName -> " + leaderboardInfo.displayName
				+ ", leaderboardInfo.iconImageUri -> " + leaderboardInfo.iconImageUri
				+ ", leaderboardInfo.scoreOrder -> " + leaderboardInfo.scoreOrder);
		}
	}

	void OnFailedToLoadLeaderboardMetadata(string leaderboardId, string err)
	{
		if (_debug)
		{
			// Failure handlers that are tied to a leaderboard print its id before the error, so
			// the log shows which leaderboard failed.
			Debug.Log (this.GetType().ToString()
				+ " - OnFailedToLoadLeaderboardMetadata() Fired. leaderboardId: " + leaderboardId
				+ ", Error: " + err);
		}
	}

	void OnLeaderboardScoresLoaded(string leaderboardId, List<GoogleScoreInfo> scores)
	{
		if (_debug)
		{
			// Writes one summary line, then one line per entry. For example, three scores produce
			// four log lines, with entries tagged scores[0] to scores[2]. An empty list gives only
			// the summary with a count of 0, while a null list would throw on Count.
			Debug.Log (this.GetType().ToString() + " - OnLeaderboardScoresLoaded Fired. leaderboardId: " + leaderboardId + ", scores.Count -> " + scores.Count);

			for (int i = 0; i < scores.Count; i++)
			{
				GoogleScoreInfo scoreInfo = scores[i];
				// Display strings and raw values go side by side, so displayRank can be compared
				// with rank, and displayScore with rawScore, within a single line.
				Debug.Log ("scores["+ i + "]: playerId -> " + scoreInfo.playerId 
					+ ", displayName -> " + scoreInfo.displayName
					+ ", displayRank -> " + scoreInfo.displayRank
					+ ", displayScore -> " + scoreInfo.displayScore
					+ ", rank -> " + scoreInfo.rank
					+ ", rawScore -> " + scoreInfo.rawScore
					+ ", scoreHolderIconImageUri -> " + scoreInfo.scoreHolderIconImageUri
					+ ", scoreHolderHiResImageUri -> " + scoreInfo.scoreHolderHiResImageUri
					+ ", timestampMillis -> " + scoreInfo.timestampMillis);
			}
		}
	}

	void OnFailedToLoadLeaderboardScores(string leaderboardId, string err)
	{
		if (_debug)
		{
			Debug.Log (this.GetType().ToString()
				+ " - OnFailedToLoadLeaderboardScores() Fired. leaderboardId: " + leaderboardId
				+ ", Error: " + err);
		}
	}

	/////////////////////////////////////////////////

	void OnCurrentPlayerLeaderboardScoreLoaded(string leaderboardId, GoogleScoreInfo scoreInfo)
	{
		if (_debug)
		{
			Debug.Log (this.GetType().ToString() + " - OnCurrentPlayerLeaderboardScoreLoaded Fired. leaderboardId: " + leaderboardId + ".");

			// Unlike the list handlers, this one tolerates a null scoreInfo. The summary line with
			// the leaderboard id is still written, and only the detail line is skipped.
			if (scoreInfo != null)
			{
				Debug.Log ("scoreInfo: playerId -> " + scoreInfo.playerId 
					+ ", displayName -> " + scoreInfo.displayName
					+ ", displayRank -> " + scoreInfo.displayRank
					+ ", displayScore -> " + scoreInfo.displayScore
					+ ", rank -> " + scoreInfo.rank
					+ ", rawScore -> " + scoreInfo.rawScore
					+ ", scoreHolderIconImageUri -> " + scoreInfo.scoreHolderIconImageUri
					+ ", scoreHolderHiResImageUri -> " + scoreInfo.scoreHolderHiResImageUri
					+ ", timestampMillis -> " + scoreInfo.timestampMillis);
			}
		}
	}

	void OnFailedToLoadCurrentPlayerLeaderboardScore(string leaderboardId, string err)
	{
		if (_debug)
		{
			Debug.Log (this.GetType().ToString()
				+ " - OnFailedToLoadCurrentPlayerLeaderboardScore() Fired. leaderboardId: " + leaderboardId
				+ ", Error: " + err);
		}
	}

	/////////////////////////////////////////////////

	void OnAchievementsLoaded(List<GoogleAchievementInfo> achievements)
	{
		if (_debug)
		{
			// Follows the same summary-then-entries pattern as the score list. achievements must
			// be non-null, and an empty list logs only a count of 0.
			Debug.Log (this.GetType().ToString() + " - OnAchievementsLoaded Fired. achievements.Count -> " + achievements.Count);

			for (int i = 0; i < achievements.Count; i++)
			{
				GoogleAchievementInfo achievement = achievements[i];
				// Step counts appear twice, as formatted strings and as the raw totalSteps and
				// currentSteps values. type and state print through their ToString form.
				Debug.Log ("achievements["+ i + "]: achievementId -> " + achievement.achievementId 
					+ ", name -> " + achievement.name
					+ ", description -> " + achievement.description
					+ ", type -> " + achievement.type
					+ ", state -> " + achievement.state
					+ ", formattedTotalSteps -> " + achievement.formattedTotalSteps
					+ ", formattedCurrentSteps -> " + achievement.formattedCurrentSteps
					+ ", totalSteps -> " + achievement.totalSteps
					+ ", currentSteps -> " + achievement.currentSteps
					+ ", playerId -> " + achievement.playerId
					+ ", unlockedImageUri -> " + achievement.unlockedImageUri
					+ ", revealedImageUri -> " + achievement.revealedImageUri
					+ ", lastUpdatedTimestamp -> " + achievement.lastUpdatedTimestamp);
			}
		}
	}


	void OnFailedToLoadAchievements(string err)
	{
		if (_debug)
		{
			Debug.Log (this.GetType().ToString() + " - OnFailedToLoadAchievements() Fired. Error: " + err);
		}
	}

	/////////////////////////////////////////////////

	void OnLeaderboardsDismissed()
	{
		if (_debug)
		{
			// Closing the leaderboard UI is its own event with no arguments, and failing to show
			// it carries only the error text. The achievements UI below works the same way.
			Debug.Log (this.GetType().ToString() + " - OnLeaderboardsDismissed() Fired.");
		}
	}

	void OnFailedToShowLeaderboards(string err)
	{
		if (_debug)
		{
			Debug.Log (this.GetType().ToString() + " - OnFailedToShowLeaderboards() Fired. Error: " + err);
		}
	}

	/////////////////////////////////////////////////

	void OnAchievementsDismissed()
	{
		if (_debug)
		{
			Debug.Log (this.GetType().ToString() + " - OnAchievementsDismissed() Fired.");
		}
	}

	void OnFailedToShowAchievements(string err)
	{
		if (_debug)
		{
			Debug.Log (this.GetType().ToString() + " - OnFailedToShowAchievements() Fired. Error: " + err);
		}
	}

	/////////////////////////////////////////////////

	void OnScoreSubmitted(string leaderboardId)
	{
		if (_debug)
		{
			// Success carries only the leaderboard id, not the submitted value, so the score
			// itself cannot be logged here.
			Debug.Log (this.GetType().ToString() + " - OnScoreSubmitted() Fired. leaderboardId: " + leaderboardId);
		}
	}

	void OnFailedToSubmitScore(string leaderboardId, string err)
	{
		if (_debug)
		{
			Debug.Log (this.GetType().ToString()
				+ " - OnFailedToSubmitScore() Fired. leaderboardId: " + leaderboardId
				+ ", Error: " + err);
		}
	}

	/////////////////////////////////////////////////

	void OnAchievementUnlocked(string achievementId)
	{
		if (_debug)
		{
			Debug.Log (this.GetType().ToString() + " - OnAchievementUnlocked Fired. achievementId: " + achievementId);
		}
	}

	void OnFailedToUnlockAchievement(string achievementId, string err)
	{
		if (_debug)
		{
			Debug.Log (this.GetType().ToString()
				+ " - OnFailedToUnlockAchievement() Fired. achievementId: " + achievementId
				+ ", Error: " + err);
		}
	}

	/////////////////////////////////////////////////

	void OnAchievementIncremented(string achievementId)
	{
		if (_debug)
		{
			// Only the achievement id is passed to this handler, so the new step count is not
			// available to log.
			Debug.Log (this.GetType().ToString() + " - OnAchievementIncremented() Fired. achievementId: " + achievementId);
		}
	}

	void OnFailedToIncrementAchievement(string achievementId, string err)
	{
		if (_debug)
		{
			Debug.Log (this.GetType().ToString()
				+ " - OnFailedToIncrementAchievement() Fired. achievementId: " + achievementId
				+ ", Error: " + err);
		}
	}

	/////////////////////////////////////////////////

	void OnInvitationReceived(string invitationId, string inviterName, string inviterParticipantId)
	{
		if (_debug)
		{
			// All three invitation values go on one line. The inviter participant id logged here
			// is the value that the accept and decline events below carry.
			Debug.Log (this.GetType().ToString() + " - OnInvitationReceived() Fired. invitationId -> " + invitationId
				+ ", inviterName -> " + inviterName
				+ ", inviterParticipantId -> " + inviterParticipantId); 
		}
	}

	void OnInvitationAccepted(string inviterParticipantId)
	{
		if (_debug)
		{
			Debug.Log (this.GetType().ToString() + " - OnInvitationAccepted() Fired. inviterParticipantId: " + inviterParticipantId); 
		}
	}

	void OnInvitationDeclined(string inviterParticipantId)
	{
		if (_debug)
		{
			Debug.Log (this.GetType().ToString() + " - OnInvitationDeclined() Fired. inviterParticipantId: " + inviterParticipantId); 
		}
	}

	void OnInvitationRemoved(string invitationId)
	{
		if (_debug)
		{
			Debug.Log (this.GetType().ToString() + " - OnInvitationRemoved() Fired. invitationId: " + invitationId); 
		}
	}

	void OnInvitationInboxDismissed()
	{
		if (_debug)
		{
			Debug.Log (this.GetType().ToString() + " - OnInvitationInboxDismissed() Fired."); 
		}
	}

	void OnFailedToShowInvitationInbox(string err)
	{
		if (_debug)
		{
			Debug.Log (this.GetType().ToString() + " - OnFailedToShowInvitationInbox() Fired. Error: " + err); 
		}
	}

	/////////////////////////////////////////////////

	void OnQuickGameStarted()
	{
		if (_debug)
		{
			// Quick-game start carries no room or participant data. The room events supply those
			// separately.
			Debug.Log (this.GetType().ToString() + " - OnQuickGameStarted() Fired."); 
		}
	}

	void OnFailedToStartQuickGame(string err)
	{
		if (_debug)
		{
			Debug.Log (this.GetType().ToString() + " - OnFailedToStartQuickGame() Fired. Error: " + err); 
		}
	}

	/////////////////////////////////////////////////

	void OnPlayersInvitedToRoom(List<string> invitees)
	{
		if (_debug)
		{
			// invitees is a list of plain strings. The count is logged first, then each string on
			// its own indexed line.
			Debug.Log (this.GetType().ToString() + " - OnPlayersInvitedToRoom Fired. invitees.Count -> " + invitees.Count);

			for (int i = 0; i < invitees.Count; i++)
			{
				Debug.Log ("invitees[" + i + "]: " + invitees[i]);
			}
		}
	}

	void OnFailedToInvitePlayersToRoom(string err)
	{
		if (_debug)
		{
			Debug.Log (this.GetType().ToString() + " - OnFailedToInvitePlayersToRoom() Fired. Error: " + err);
		}
	}

	/////////////////////////////////////////////////

	void OnConnectedToRoom(string roomId, List<GoogleParticipant> participants)
	{
		if (_debug)
		{
			// Room handlers log the room id and participant count first, then one line per
			// GoogleParticipant. participants must be non-null when _debug is on.
			Debug.Log (this.GetType().ToString() + " - OnConnectedToRoom Fired. roomId -> " + roomId + ", participants.Count -> " + participants.Count);

			for (int i = 0; i < participants.Count; i++)
			{
				GoogleParticipant participant = participants [i];
				// isConnected is a value printed through ToString; if it is a C# bool it appears
				// as True or False, and status likewise prints through its ToString form.
				Debug.Log ("participants[" + i + "]: participantId -> " + participant.participantId 
					+ ", displayName -> " + participant.displayName
					+ ", status -> " + participant.status
					+ ", iconImageUri -> " + participant.iconImageUri
					+ ", hiResImageUri -> " + participant.hiResImageUri
					+ ", isConnected -> " + participant.isConnected);
			}
		}
	}

	void OnDisconnectedFromRoom(string roomId, List<GoogleParticipant> participants)
	{
		if (_debug)
		{
			// Produces the same participant dump as OnConnectedToRoom, using the room id and list
			// that come with the disconnect event.
			Debug.Log (this.GetType().ToString() + " - OnDisconnectedFromRoom Fired. roomId -> " + roomId + ", participants.Count -> " + participants.Count);

			for (int i = 0; i < participants.Count; i++)
			{
				GoogleParticipant participant = participants [i];
				Debug.Log ("participants[" + i + "]: participantId -> " + participant.participantId 
					+ ", displayName -> " + participant.displayName
					+ ", status -> " + participant.status
					+ ", iconImageUri -> " + participant.iconImageUri
					+ ", hiResImageUri -> " + participant.hiResImageUri
					+ ", isConnected -> " + participant.isConnected);
			}
		}
	}

	void OnPeerDeclined(string roomId, List<GoogleParticipant> participants, List<string> peers)
	{
		if (_debug)
		{
			// Peer events log both counts on the summary line: the full participant list and the
			// peer id strings the event concerns. Both lists must be non-null.
			Debug.Log (this.GetType().ToString() + " - OnPeerDeclined Fired. roomId -> " + roomId 
				+ ", participants.Count -> " + participants.Count
				+ ", peers.Count -> " + peers.Count);

			for (int i = 0; i < participants.Count; i++)
			{
				GoogleParticipant participant = participants [i];
				Debug.Log ("participants[" + i + "]: participantId -> " + participant.participantId 
					+ ", displayName -> " + participant.displayName
					+ ", status -> " + participant.status
					+ ", iconImageUri -> " + participant.iconImageUri
					+ ", hiResImageUri -> " + participant.hiResImageUri
					+ ", isConnected -> " + participant.isConnected);
			}

			// A separate counter j numbers the peer lines from zero, independent of the
			// participant lines. For example, 2 participants and 1 peer give participants[0],
			// participants[1], then peers[0].
			for (int j = 0; j < peers.Count; j++)
			{
				Debug.Log ("peers[" + j + "]: " + peers[j]);
			}
		}
	}

	void OnPeerInvitedToRoom(string roomId, List<GoogleParticipant> participants, List<string> peers)
	{
		if (_debug)
		{
			// The layout matches OnPeerDeclined; only the event name in the prefix differs.
			Debug.Log (this.GetType().ToString() + " - OnPeerInvitedToRoom Fired. roomId -> " + roomId 
				+ ", participants.Count -> " + participants.Count
				+ ", peers.Count -> " + peers.Count);

			for (int i = 0; i < participants.Count; i++)
			{
				GoogleParticipant participant = participants [i];
				Debug.Log ("participants[" + i + "]: participantId -> " + participant.participantId 
					+ ", displayName -> " + participant.displayName
					+ ", status -> " + participant.status
					+ ", iconImageUri -> " + participant.iconImageUri
					+ ", hiResImageUri -> " + participant.hiResImageUri
					+ ", isConnected -> " + participant.isConnected);
			}
			
			for (int j = 0; j < peers.Count; j++)
			{
				Debug.Log ("peers[" + j + "]: " + peers[j]);
			}
		}
	}

	void OnPeerJoined(string roomId, List<GoogleParticipant> participants, List<string> peers)
	{
		if (_debug)
		{
			Debug.Log (this.GetType().ToString() + " - OnPeerJoined Fired. roomId -> " + roomId 
				+ ", participants.Count -> " + participants.Count
				+ ", peers.Count -> " + peers.Count);

			for (int i = 0; i < participants.Count; i++)
			{
				GoogleParticipant participant = participants [i];
				Debug.Log ("participants[" + i + "]: participantId -> " + participant.participantId 
					+ ", displayName -> " + participant.displayName
					+ ", status -> " + participant.status
					+ ", iconImageUri -> " + participant.iconImageUri
					+ ", hiResImageUri -> " + participant.hiResImageUri
					+ ", isConnected -> " + participant.isConnected);
			}

			for (int j = 0; j < peers.Count; j++)
			{
				Debug.Log ("peers[" + j + "]: " + peers[j]);
			}
		}
	}

	void OnPeerLeft(string roomId, List<GoogleParticipant> participants, List<string> peers)
	{
		if (_debug)
		{
			// A peer leaving still reports the full participant list as delivered with the event,
			// followed by the ids of the peers concerned.
			Debug.Log (this.GetType().ToString() + " - OnPeerLeft Fired. roomId -> " + roomId 
				+ ", participants.Count -> " + participants.Count
				+ ", peers.Count -> " + peers.Count);

			for (int i = 0; i < participants.Count; i++)
			{
				GoogleParticipant participant = participants [i];
				Debug.Log ("participants[" + i + "]: participantId -> " + participant.participantId 
					+ ", displayName -> " + participant.displayName
					+ ", status -> " + participant.status
					+ ", iconImageUri -> " + participant.iconImageUri
					+ ", hiResImageUri -> " + participant.hiResImageUri
					+ ", isConnected -> " + participant.isConnected);
			}

			for (int j = 0; j < peers.Count; j++)
			{
				Debug.Log ("peers[" + j + "]: " + peers[j]);
			}
		}
	}

	void OnPeersConnected(string roomId, List<GoogleParticipant> participants, List<string> peers)
	{
		if (_debug)
		{
			Debug.Log (this.GetType().ToString() + " - OnPeersConnected Fired. roomId -> " + roomId 
				+ ", participants.Count -> " + participants.Count
				+ ", peers.Count -> " + peers.Count);

			for (int i = 0; i < participants.Count; i++)
			{
				GoogleParticipant participant = participants [i];
				Debug.Log ("participants[" + i + "]: participantId -> " + participant.participantId 
					+ ", displayName -> " + participant.displayName
					+ ", status -> " + participant.status
					+ ", iconImageUri -> " + participant.iconImageUri
					+ ", hiResImageUri -> " + participant.hiResImageUri
					+ ", isConnected -> " + participant.isConnected);
			}

			for (int j = 0; j < peers.Count; j++)
			{
				Debug.Log ("peers[" + j + "]: " + peers[j]);
			}
		}
	}

	void OnPeersDisconnected(string roomId, List<GoogleParticipant> participants, List<string> peers)
	{
		if (_debug)
		{
			// The last of the peer events, with the same two-list dump. An empty peers list logs
			// only the participant lines.
			Debug.Log (this.GetType().ToString() + " - OnPeersDisconnected Fired. roomId -> " + roomId 
				+ ", participants.Count -> " + participants.Count
				+ ", peers.Count -> " + peers.Count);

			for (int i = 0; i < participants.Count; i++)
			{
				GoogleParticipant participant = participants [i];
				Debug.Log ("participants[" + i + "]: participantId -> " + participant.participantId 
					+ ", displayName -> " + participant.displayName
					+ ", status -> " + participant.status
					+ ", iconImageUri -> " + participant.iconImageUri
					+ ", hiResImageUri -> " + participant.hiResImageUri
					+ ", isConnected -> " + participant.isConnected);
			}

			for (int j = 0; j < peers.Count; j++)
			{
				Debug.Log ("peers[" + j + "]: " + peers[j]);
			}
		}
	}

	void OnP2PConnected(string peerParticipantId)
	{
		if (_debug)
		{
			// Only the single peer's participant id is available here, so no room id appears in
			// this log line.
			Debug.Log (this.GetType().ToString() + " - OnP2PConnected() Fired. peerParticipantId: " + peerParticipantId);
		}
	}

	void OnP2PDisconnected(string peerParticipantId)
	{
		if (_debug)
		{
			Debug.Log (this.GetType().ToString() + " - OnP2PDisconnected() Fired. peerParticipantId: " + peerParticipantId);
		}
	}

	void OnRoomAutoMatching(string roomId, List<GoogleParticipant> participants)
	{
		if (_debug)
		{
			// Auto-matching and connecting reports log the room id and current participants,
			// without the peers list the peer events carry.
			Debug.Log (this.GetType().ToString() + " - OnRoomAutoMatching Fired. roomId -> " + roomId 
				+ ", participants.Count -> " + participants.Count);

			for (int i = 0; i < participants.Count; i++)
			{
				GoogleParticipant participant = participants [i];
				Debug.Log ("participants[" + i + "]: participantId -> " + participant.participantId 
					+ ", displayName -> " + participant.displayName
					+ ", status -> " + participant.status
					+ ", iconImageUri -> " + participant.iconImageUri
					+ ", hiResImageUri -> " + participant.hiResImageUri
					+ ", isConnected -> " + participant.isConnected);
			}
		}
	}

	void OnRoomConnecting(string roomId, List<GoogleParticipant> participants)
	{
		if (_debug)
		{
			Debug.Log (this.GetType().ToString() + " - OnRoomConnecting Fired. roomId -> " + roomId 
				+ ", participants.Count -> " + participants.Count);

			for (int i = 0; i < participants.Count; i++)
			{
				GoogleParticipant participant = participants [i];
				Debug.Log ("participants[" + i + "]: participantId -> " + participant.participantId 
					+ ", displayName -> " + participant.displayName
					+ ", status -> " + participant.status
					+ ", iconImageUri -> " + participant.iconImageUri
					+ ", hiResImageUri -> " + participant.hiResImageUri
					+ ", isConnected -> " + participant.isConnected);
			}
		}
	}

	void OnGameReadyToStart()
	{
		if (_debug)
		{
			// Carries no arguments, so the log line records only that the event fired.
			Debug.Log (this.GetType().ToString() + " - OnGameReadyToStart() Fired."); 
		}
	}

	/////////////////////////////////////////////////

	void OnReliabeMessageBroadcasted(string roomId)
	{
		if (_debug)
		{
			// A successful reliable broadcast reports the room id only, with no recipient list.
			Debug.Log (this.GetType().ToString() + " - OnReliabeMessageBroadcasted() Fired. roomId: " + roomId); 
		}
	}

	void OnFailedToBroadcastReliableMessage(string roomId, string err)
	{
		if (_debug)
		{
			Debug.Log (this.GetType().ToString()
				+ " - OnFailedToBroadcastReliableMessage() Fired. roomId: " + roomId
				+ ", Error: " + err);
		}
	}

	void OnReliableMessageSent(string roomId, string recipientParticipantId)
	{
		if (_debug)
		{
			// Reliable sends report one recipient per event, unlike the unreliable send further
			// down, which reports a list.
			Debug.Log (this.GetType().ToString() + " - OnReliableMessageSent() Fired. roomId: " + roomId 
				+ ", recipientParticipantId: " + recipientParticipantId); 
		}
	}

	void OnFailedToSendReliableMessage(string roomId, string recipientParticipantId, string err)
	{
		if (_debug)
		{
			Debug.Log (this.GetType().ToString()
				+ " - OnFailedToSendReliableMessage() Fired. roomId: " + roomId
				+ ", recipientParticipantId: " + recipientParticipantId
				+ ", Error: " + err);
		}
	}

	void OnUnreliableMessageBroadcasted(string roomId)
	{
		if (_debug)
		{
			Debug.Log (this.GetType().ToString() + " - OnUnreliableMessageBroadcasted() Fired. roomId: " + roomId); 
		}
	}

	void OnFailedToBroadcastUnreliableMessage(string roomId, string err)
	{
		if (_debug)
		{
			Debug.Log (this.GetType().ToString()
				+ " - OnFailedToBroadcastUnreliableMessage() Fired. roomId: " + roomId
				+ ", Error: " + err);
		}
	}

	void OnUnreliableMessageSent(string roomId, List<string> recipientParticipantIds)
	{
		if (_debug)
		{
			// recipientParticipantIds must be non-null. Its count goes on the summary line and
			// each id on its own indexed line.
			Debug.Log (this.GetType().ToString() + " - OnUnreliableMessageSent() Fired. roomId: " + roomId 
				+ ", recipientParticipantIds.Count: " + recipientParticipantIds.Count);

			for (int i = 0; i < recipientParticipantIds.Count; i++)
			{
				Debug.Log ("recipientParticipantIds[" + i + "]: " + recipientParticipantIds[i]);
			}
		}
	}

	void OnFailedToSendUnreliableMessage(string roomId, List<string> recipientParticipantIds, string err)
	{
		if (_debug)
		{
			// The error sits on the summary line ahead of the per-recipient lines, so every
			// recipient of the failed send is listed after that one error.
			Debug.Log (this.GetType().ToString()
				+ " - OnFailedToSendUnreliableMessage() Fired. roomId: " + roomId
				+ ", recipientParticipantIds.Count: " + recipientParticipantIds.Count
				+ ", Error: " + err);

			for (int i = 0; i < recipientParticipantIds.Count; i++)
			{
				Debug.Log ("recipientParticipantIds[" + i + "]: " + recipientParticipantIds[i]);
			}
		}
	}

	void OnMessageReceived(string senderParticipantId, byte[] messageData)
	{
		if (_debug)
		{
			// Only the payload length is logged, never its bytes. messageData must be non-null,
			// and an empty payload logs a length of 0.
			Debug.Log (this.GetType().ToString() + " - OnMessageReceived() Fired. senderParticipantId: " + senderParticipantId 
				+ ", messageData.Length: " + messageData.Length);
		}
	}

	/////////////////////////////////////////////////

	void OnDataSavedToCloud(int stateKey, CloudDataResult result)
	{
		if (_debug)
		{
			// The event's stateKey is logged first and result.stateKey next, so any disagreement
			// between the two shows up as two different numbers.
			Debug.Log (this.GetType().ToString() + " - OnDataSavedToCloud() Fired. stateKey: " + stateKey.ToString());
			Debug.Log ("dataSavedResult.stateKey -> " + result.stateKey);
			Debug.Log ("dataSavedResult.hasConflict -> " + result.hasConflict);
			// Both localData and serverData are read for Length, so neither may be null when
			// _debug is on. Both lines run whether or not hasConflict is set.
			Debug.Log ("dataSavedResult.localData.Length -> " + result.localData.Length);
			Debug.Log ("dataSavedResult.serverData.Length -> " + result.serverData.Length);
			Debug.Log ("dataSavedResult.resolvedVersion -> " + result.resolvedVersion);
		}
	}

	void OnFailedToSaveDataToCloud(int stateKey, string err)
	{
		if (_debug)
		{
			// stateKey.ToString() yields the decimal text, the same result that implicit
			// concatenation would give.
			Debug.Log (this.GetType().ToString()
				+ " - OnFailedToSaveDataToCloud() Fired. stateKey: " + stateKey.ToString()
				+ ", Error: " + err);
		}
	}

	void OnDataLoadedFromCloud(int stateKey, CloudDataResult result)
	{
		if (_debug)
		{
			// Produces the same dump as OnDataSavedToCloud but with a "dataLoadedResult" prefix,
			// so load and save entries can be told apart in the log.
			Debug.Log (this.GetType().ToString() + " - OnDataLoadedFromCloud() Fired. stateKey: " + stateKey.ToString());
			Debug.Log ("dataLoadedResult.stateKey -> " + result.stateKey);
			Debug.Log ("dataLoadedResult.hasConflict -> " + result.hasConflict);
			Debug.Log ("dataLoadedResult.localData.Length -> " + result.localData.Length);
			Debug.Log ("dataLoadedResult.serverData.Length -> " + result.serverData.Length);
			Debug.Log ("dataLoadedResult.resolvedVersion -> " + result.resolvedVersion);
		}
	}

	void OnFailedToLoadDataFromCloud(int stateKey, string err)
	{
		if (_debug)
		{
			Debug.Log (this.GetType().ToString()
				+ " - OnFailedToLoadDataFromCloud() Fired. stateKey: " + stateKey.ToString()
				+ ", Error: " + err);
		}
	}

	void OnCloudSaveConflictResolved(int stateKey, string resolvedVersion)
	{
		if (_debug)
		{
			// Resolution reports the chosen resolvedVersion as a string alongside the int
			// stateKey.
			Debug.Log (this.GetType().ToString()
				+ " - OnCloudSaveConflictResolved() Fired. stateKey: " + stateKey.ToString()
				+ ", resolvedVersion: " + resolvedVersion);
		}
	}

	void OnFailedToResolveCloudSaveConflict(int stateKey, string resolvedVersion, string err)
	{
		if (_debug)
		{
			// The failure still reports the resolvedVersion that was attempted, placed before the
			// error text.
			Debug.Log (this.GetType().ToString()
				+ " - OnFailedToResolveCloudSaveConflict() Fired. stateKey: " + stateKey.ToString()
				+ ", resolvedVersion: " + resolvedVersion
				+ ", Error: " + err);
		}
	}

	/////////////////////////////////////////////////

	void OnSavedGameLoaded(byte[] gameData)
	{
		if (_debug)
		{
			// gameData must be non-null, and only its length is logged.
			Debug.Log (this.GetType().ToString() + " - OnSavedGameLoaded() Fired. gameData.Length: " + gameData.Length);
		}
	}

	void OnFailedToLoadSavedGame(string err)
	{
		if (_debug)
		{
			Debug.Log (this.GetType().ToString() + " - OnFailedToLoadSavedGame() Fired. Error: " + err);
		}
	}

	void OnGameSaved()
	{
		if (_debug)
		{
			// A successful save carries no arguments, so this line records only that the event
			// fired.
			Debug.Log (this.GetType().ToString() + " - OnGameSaved() Fired.");
		}
	}

	void OnFailedToSaveGame(string err)
	{
		if (_debug)
		{
			// The final handler keeps the same pattern: it logs only under _debug and prints the
			// error text as it stands.
			Debug.Log (this.GetType().ToString() + " - OnFailedToSaveGame() Fired. Error: " + err);
		}
	}
}
