// Stand-in for the Google Play Games plugin (GoogleGPGS, GoogleGPGSAgent and their data classes), not
// the service: it keeps the player's sign-in, scores, achievements, room and saves in memory and
// answers each call at once by raising its event on GoogleGPGSAgent. Signed out, every call but
// Login raises its failure event, where it has one, and changes nothing.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum GoogleLeaderboardTimeSpan { DAILY, WEEKLY, ALL_TIME }

public enum GoogleLeaderboardCollection { PUBLIC, SOCIAL }

public class GooglePlayerInfo
{
	public string id, userName, firstName, middleName, lastName, name, gender, email, locale, birthday, link, country, state, city, profilePicture;
}

public class GoogleLeaderboardInfo
{
	public string leaderboardId, displayName, iconImageUri, scoreOrder;
}

public class GoogleScoreInfo
{
	public string playerId, displayName, displayRank, displayScore, scoreHolderIconImageUri, scoreHolderHiResImageUri;
	public long rank, rawScore, timestampMillis;
}

public class GoogleAchievementInfo
{
	public string achievementId, name, description, type, state, formattedTotalSteps, formattedCurrentSteps, playerId, unlockedImageUri, revealedImageUri;
	public int totalSteps, currentSteps;
	public long lastUpdatedTimestamp;
}

public class GoogleParticipant
{
	public string participantId, displayName, status, iconImageUri, hiResImageUri;
	public bool isConnected;
}

public class GoogleRoom
{
	public string roomId;
	public List<GoogleParticipant> participants;
}

public class CloudDataResult
{
	public int stateKey;
	public bool hasConflict;
	public byte[] localData, serverData;
	public string resolvedVersion;
}

public static class GoogleGPGSAgent
{
	public static event Action OnInitializationCompleted;
	public static event Action<string> OnInitializationFailed;

	public static event Action OnUserLoggedIn;
	public static event Action<string> OnUserFailedToLogIn;
	public static event Action OnUserLoggedOut;
	public static event Action<GooglePlayerInfo> OnUserInfoArrived;
	public static event Action<string> OnFailedToGetUserInfo;

	public static event Action<string, GoogleLeaderboardInfo> OnLeaderboardMetadataLoaded;
	public static event Action<string, string> OnFailedToLoadLeaderboardMetadata;
	public static event Action<string, List<GoogleScoreInfo>> OnLeaderboardScoresLoaded;
	public static event Action<string, string> OnFailedToLoadLeaderboardScores;
	public static event Action<string, GoogleScoreInfo> OnCurrentPlayerLeaderboardScoreLoaded;
	public static event Action<string, string> OnFailedToLoadCurrentPlayerLeaderboardScore;
	public static event Action<string> OnScoreSubmitted;
	public static event Action<string, string> OnFailedToSubmitScore;
	public static event Action OnLeaderboardsDismissed;
	public static event Action<string> OnFailedToShowLeaderboards;

	public static event Action<List<GoogleAchievementInfo>> OnAchievementsLoaded;
	public static event Action<string> OnFailedToLoadAchievements;
	public static event Action<string> OnAchievementUnlocked;
	public static event Action<string, string> OnFailedToUnlockAchievement;
	public static event Action<string> OnAchievementIncremented;
	public static event Action<string, string> OnFailedToIncrementAchievement;
	public static event Action OnAchievementsDismissed;
	public static event Action<string> OnFailedToShowAchievements;

	public static event Action<string, string, string> OnInvitationReceived;
	public static event Action<string> OnInvitationAccepted;
	public static event Action<string> OnInvitationDeclined;
	public static event Action<string> OnInvitationRemoved;
	public static event Action OnInvitationInboxDismissed;
	public static event Action<string> OnFailedToShowInvitationInbox;
	public static event Action OnQuickGameStarted;
	public static event Action<string> OnFailedToStartQuickGame;
	public static event Action<List<string>> OnPlayersInvitedToRoom;
	public static event Action<string> OnFailedToInvitePlayersToRoom;
	public static event Action<string, List<GoogleParticipant>> OnConnectedToRoom;
	public static event Action<string, List<GoogleParticipant>> OnDisconnectedFromRoom;
	public static event Action<string, List<GoogleParticipant>, List<string>> OnPeerDeclined;
	public static event Action<string, List<GoogleParticipant>, List<string>> OnPeerInvitedToRoom;
	public static event Action<string, List<GoogleParticipant>, List<string>> OnPeerJoined;
	public static event Action<string, List<GoogleParticipant>, List<string>> OnPeerLeft;
	public static event Action<string, List<GoogleParticipant>, List<string>> OnPeersConnected;
	public static event Action<string, List<GoogleParticipant>, List<string>> OnPeersDisconnected;
	public static event Action<string> OnP2PConnected;
	public static event Action<string> OnP2PDisconnected;
	public static event Action<string, List<GoogleParticipant>> OnRoomAutoMatching;
	public static event Action<string, List<GoogleParticipant>> OnRoomConnecting;
	public static event Action OnGameReadyToStart;
	public static event Action<string> OnReliabeMessageBroadcasted;
	public static event Action<string, string> OnFailedToBroadcastReliableMessage;
	public static event Action<string, string> OnReliableMessageSent;
	public static event Action<string, string, string> OnFailedToSendReliableMessage;
	public static event Action<string> OnUnreliableMessageBroadcasted;
	public static event Action<string, string> OnFailedToBroadcastUnreliableMessage;
	public static event Action<string, List<string>> OnUnreliableMessageSent;
	public static event Action<string, List<string>, string> OnFailedToSendUnreliableMessage;
	public static event Action<string, byte[]> OnMessageReceived;

	public static event Action<int, CloudDataResult> OnDataSavedToCloud;
	public static event Action<int, string> OnFailedToSaveDataToCloud;
	public static event Action<int, CloudDataResult> OnDataLoadedFromCloud;
	public static event Action<int, string> OnFailedToLoadDataFromCloud;
	public static event Action<int, string> OnCloudSaveConflictResolved;
	public static event Action<int, string, string> OnFailedToResolveCloudSaveConflict;

	public static event Action<byte[]> OnSavedGameLoaded;
	public static event Action<string> OnFailedToLoadSavedGame;
	public static event Action OnGameSaved;
	public static event Action<string> OnFailedToSaveGame;

	public static void RetrieveDebugMode(ref bool debugMode) { debugMode = Debug.isDebugBuild; }

	/// <summary>Keeps the first object across scene loads under the given name and destroys later ones.</summary>
	public static void RetainGameObject(ref bool instanceFound, GameObject go, string name)
	{
		if (instanceFound) {
			UnityEngine.Object.Destroy(go);
			return;
		}
		instanceFound = true;
		go.name = name;
		UnityEngine.Object.DontDestroyOnLoad(go);
	}

	internal static void Raise(Delegate handler, params object[] args)
	{
		if (handler != null)
			handler.DynamicInvoke(args);
	}

	internal static void Initialized() { Raise(OnInitializationCompleted); }
	internal static void LoggedIn() { Raise(OnUserLoggedIn); }
	internal static void LoggedOut() { Raise(OnUserLoggedOut); }
	internal static void Leaderboard(bool ok, string id, GoogleLeaderboardInfo info) { if (ok) Raise(OnLeaderboardMetadataLoaded, id, info); else Raise(OnFailedToLoadLeaderboardMetadata, id, SignedOut); }
	internal static void Scores(bool ok, string id, List<GoogleScoreInfo> scores) { if (ok) Raise(OnLeaderboardScoresLoaded, id, scores); else Raise(OnFailedToLoadLeaderboardScores, id, SignedOut); }
	internal static void PlayerScore(bool ok, string id, GoogleScoreInfo score) { if (ok) Raise(OnCurrentPlayerLeaderboardScoreLoaded, id, score); else Raise(OnFailedToLoadCurrentPlayerLeaderboardScore, id, SignedOut); }
	internal static void Submitted(bool ok, string id) { if (ok) Raise(OnScoreSubmitted, id); else Raise(OnFailedToSubmitScore, id, SignedOut); }
	internal static void LeaderboardsShown(bool ok) { if (ok) Raise(OnLeaderboardsDismissed); else Raise(OnFailedToShowLeaderboards, SignedOut); }
	internal static void Achievements(bool ok, List<GoogleAchievementInfo> list) { if (ok) Raise(OnAchievementsLoaded, list); else Raise(OnFailedToLoadAchievements, SignedOut); }
	internal static void Unlocked(bool ok, string id) { if (ok) Raise(OnAchievementUnlocked, id); else Raise(OnFailedToUnlockAchievement, id, SignedOut); }
	internal static void Incremented(bool ok, string id) { if (ok) Raise(OnAchievementIncremented, id); else Raise(OnFailedToIncrementAchievement, id, SignedOut); }
	internal static void AchievementsShown(bool ok) { if (ok) Raise(OnAchievementsDismissed); else Raise(OnFailedToShowAchievements, SignedOut); }
	internal static void InboxShown(bool ok) { if (ok) Raise(OnInvitationInboxDismissed); else Raise(OnFailedToShowInvitationInbox, SignedOut); }
	internal static void QuickGame(bool ok) { if (ok) Raise(OnQuickGameStarted); else Raise(OnFailedToStartQuickGame, SignedOut); }
	internal static void Invited(bool ok) { if (ok) Raise(OnPlayersInvitedToRoom, new List<string>()); else Raise(OnFailedToInvitePlayersToRoom, SignedOut); }
	internal static void Left(GoogleRoom room) { Raise(OnDisconnectedFromRoom, room.roomId, room.participants); }
	internal static void Broadcast(bool reliable, bool ok, string roomId)
	{
		if (ok) Raise(reliable ? (Delegate)OnReliabeMessageBroadcasted : OnUnreliableMessageBroadcasted, roomId);
		else Raise(reliable ? OnFailedToBroadcastReliableMessage : OnFailedToBroadcastUnreliableMessage, roomId, NoRoom);
	}
	internal static void Sent(bool reliable, bool ok, string roomId, string participantId)
	{
		if (reliable && ok) Raise(OnReliableMessageSent, roomId, participantId);
		else if (reliable) Raise(OnFailedToSendReliableMessage, roomId, participantId, NoRoom);
		else if (ok) Raise(OnUnreliableMessageSent, roomId, new List<string> { participantId });
		else Raise(OnFailedToSendUnreliableMessage, roomId, new List<string> { participantId }, NoRoom);
	}
	internal static void CloudSaved(bool ok, int key, CloudDataResult result) { if (ok) Raise(OnDataSavedToCloud, key, result); else Raise(OnFailedToSaveDataToCloud, key, SignedOut); }
	internal static void CloudLoaded(int key, CloudDataResult result, string err) { if (err == null) Raise(OnDataLoadedFromCloud, key, result); else Raise(OnFailedToLoadDataFromCloud, key, err); }
	internal static void GameSaved(bool ok) { if (ok) Raise(OnGameSaved); else Raise(OnFailedToSaveGame, SignedOut); }
	internal static void GameLoaded(byte[] data, string err) { if (err == null) Raise(OnSavedGameLoaded, data); else Raise(OnFailedToLoadSavedGame, err); }

	internal const string SignedOut = "The user is not logged in.";
	internal const string NoRoom = "No such room or participant.";
	internal const string NoData = "Nothing is saved.";
}

public class GoogleGPGS
{
	private static GoogleGPGS instance;

	private const string PlayerId = "local_player";
	private bool loggedIn;
	private readonly Dictionary<string, long> bestScores = new Dictionary<string, long>();
	private readonly Dictionary<string, GoogleAchievementInfo> achievements = new Dictionary<string, GoogleAchievementInfo>();
	private readonly Dictionary<int, byte[]> cloud = new Dictionary<int, byte[]>();
	private byte[] savedGame;
	private GoogleRoom room;
	private int roomCount;

	/// <summary>The one instance; the first call raises OnInitializationCompleted.</summary>
	public static GoogleGPGS Instance()
	{
		if (instance == null) {
			instance = new GoogleGPGS();
			GoogleGPGSAgent.Initialized();
		}
		return instance;
	}

	public bool IsUserLoggedIn() { return loggedIn; }

	public void Login()
	{
		loggedIn = true;
		GoogleGPGSAgent.LoggedIn();
	}

	public void Logout()
	{
		loggedIn = false;
		GoogleGPGSAgent.LoggedOut();
	}

	public void SubmitScore(string leaderboardId, long score)
	{
		long best;
		if (loggedIn && (!bestScores.TryGetValue(leaderboardId, out best) || score > best))
			bestScores[leaderboardId] = score;
		GoogleGPGSAgent.Submitted(loggedIn, leaderboardId);
	}

	private GoogleScoreInfo KeptScore(string leaderboardId)
	{
		long best;
		if (!bestScores.TryGetValue(leaderboardId, out best))
			return null;
		return new GoogleScoreInfo { playerId = PlayerId, displayName = PlayerId, displayRank = "1", displayScore = best.ToString(), rank = 1, rawScore = best };
	}

	public void LoadLeaderboardMetadata(string leaderboardId)
	{
		GoogleGPGSAgent.Leaderboard(loggedIn, leaderboardId, new GoogleLeaderboardInfo { leaderboardId = leaderboardId, displayName = leaderboardId, scoreOrder = "LARGER_IS_BETTER" });
	}

	public void LoadLeaderboardScores(string leaderboardId, GoogleLeaderboardTimeSpan timeSpan, int maxResults, GoogleLeaderboardCollection collection, bool forceReload)
	{
		var scores = new List<GoogleScoreInfo>();
		if (KeptScore(leaderboardId) != null && maxResults > 0)
			scores.Add(KeptScore(leaderboardId));
		GoogleGPGSAgent.Scores(loggedIn, leaderboardId, scores);
	}

	public void LoadCurrentPlayerLeaderboardScore(string leaderboardId, GoogleLeaderboardTimeSpan timeSpan, GoogleLeaderboardCollection collection)
	{
		GoogleGPGSAgent.PlayerScore(loggedIn, leaderboardId, KeptScore(leaderboardId));
	}

	/// <summary>There is no screen here: the leaderboard is dismissed at once.</summary>
	public void ShowLeaderboard(string leaderboardId) { GoogleGPGSAgent.LeaderboardsShown(loggedIn); }

	public void ShowAllLeaderboards() { GoogleGPGSAgent.LeaderboardsShown(loggedIn); }

	private GoogleAchievementInfo Achievement(string achievementId)
	{
		GoogleAchievementInfo info;
		if (!achievements.TryGetValue(achievementId, out info))
			achievements[achievementId] = info = new GoogleAchievementInfo { achievementId = achievementId, name = achievementId, state = "REVEALED", playerId = PlayerId };
		return info;
	}

	public void UnlockAchievement(string achievementId)
	{
		if (loggedIn)
			Achievement(achievementId).state = "UNLOCKED";
		GoogleGPGSAgent.Unlocked(loggedIn, achievementId);
	}

	public void IncrementAchievement(string achievementId, int numSteps)
	{
		if (loggedIn) {
			GoogleAchievementInfo info = Achievement(achievementId);
			info.currentSteps += numSteps;
			info.formattedCurrentSteps = info.currentSteps.ToString();
		}
		GoogleGPGSAgent.Incremented(loggedIn, achievementId);
	}

	public void LoadAchievements() { GoogleGPGSAgent.Achievements(loggedIn, new List<GoogleAchievementInfo>(achievements.Values)); }

	public void ShowAchievements() { GoogleGPGSAgent.AchievementsShown(loggedIn); }

	public void ShowInvitationInbox() { GoogleGPGSAgent.InboxShown(loggedIn); }

	private void OpenRoom()
	{
		roomCount++;
		room = new GoogleRoom {
			roomId = "room_" + roomCount,
			participants = new List<GoogleParticipant> { new GoogleParticipant { participantId = PlayerId, displayName = PlayerId, status = "JOINED", isConnected = true } }
		};
	}

	public void StartQuickGame(int minOpponents, int maxOpponents, int variant)
	{
		if (loggedIn)
			OpenRoom();
		GoogleGPGSAgent.QuickGame(loggedIn);
	}

	public void InvitePlayersToRoom(int minOpponents, int maxOpponents)
	{
		if (loggedIn)
			OpenRoom();
		GoogleGPGSAgent.Invited(loggedIn);
	}

	public GoogleRoom GetCurrentRoom() { return loggedIn ? room : null; }

	public string GetSelfParticipantId() { return loggedIn && room != null ? PlayerId : null; }

	public void LeaveRoom(string roomId)
	{
		if (!loggedIn || room == null || room.roomId != roomId)
			return;
		GoogleRoom left = room;
		room = null;
		GoogleGPGSAgent.Left(left);
	}

	private bool InRoom(string roomId) { return loggedIn && room != null && room.roomId == roomId; }

	private bool Knows(string roomId, string participantId) { return InRoom(roomId) && room.participants.Exists(p => p.participantId == participantId); }

	public void BroadcastReliableMessage(string roomId, byte[] messageData) { GoogleGPGSAgent.Broadcast(true, InRoom(roomId), roomId); }

	public void BroadcastUnreliableMessage(string roomId, byte[] messageData) { GoogleGPGSAgent.Broadcast(false, InRoom(roomId), roomId); }

	public void SendReliableMessage(string roomId, string participantId, byte[] messageData) { GoogleGPGSAgent.Sent(true, Knows(roomId, participantId), roomId, participantId); }

	public void SendUnreliableMessage(string roomId, string participantId, byte[] messageData) { GoogleGPGSAgent.Sent(false, Knows(roomId, participantId), roomId, participantId); }

	public void SaveDataToCloud(int stateKey, byte[] data, bool immediate)
	{
		if (loggedIn)
			cloud[stateKey] = (byte[])data.Clone();
		GoogleGPGSAgent.CloudSaved(loggedIn, stateKey, new CloudDataResult { stateKey = stateKey, localData = data, serverData = data, resolvedVersion = "" });
	}

	public void LoadDataFromCloud(int stateKey)
	{
		byte[] data;
		bool found = cloud.TryGetValue(stateKey, out data);
		GoogleGPGSAgent.CloudLoaded(stateKey, new CloudDataResult { stateKey = stateKey, localData = data, serverData = data, resolvedVersion = "" },
			!loggedIn ? GoogleGPGSAgent.SignedOut : !found ? GoogleGPGSAgent.NoData : null);
	}

	public void SaveGame(byte[] gameData, byte[] coverImage, string description)
	{
		if (loggedIn)
			savedGame = (byte[])gameData.Clone();
		GoogleGPGSAgent.GameSaved(loggedIn);
	}

	/// <summary>There is no screen here: the last saved game is loaded at once.</summary>
	public void ShowSavedGames()
	{
		GoogleGPGSAgent.GameLoaded(savedGame, !loggedIn ? GoogleGPGSAgent.SignedOut : savedGame == null ? GoogleGPGSAgent.NoData : null);
	}
}
