/*
 * Drives the Play Games test screen and checks what the listener logs. TestScreen boots and loads
 * that scene. Click presses a labelled GUI button and returns only the log written since a mark
 * taken before the press. The table-driven fact clicks every button in order, so later rows depend
 * on state left by earlier ones, such as the room joined by Start QuickGame. The other facts check
 * calls made while signed out, and that reloading the boot scene does not double the listener's
 * log lines.
 */
using System.Text.RegularExpressions;
using StandIn;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class PlayGamesTests
{
	static void TestScreen()
	{
		Game.Boot();
		SceneManager.LoadScene("Scene GPGS Test");
		Host.RunFrames(2);
	}

	/// <summary>
	/// Clicks the button and gives what the listener logged for it.
	/// </summary>
	static string Click(string label)
	{
		// Taking the log count before the click lets LogSince return only this click's output, so
		// an expected empty string means the click logged nothing at all.
		int mark = Host.Log.Count;
		Host.ClickGui(label);
		Host.RunFrames(1);
		return Game.LogSince(mark);
	}

	[Fact]
	public void EachTestButtonReachesTheServiceAndEscapeQuits()
	{
		TestScreen();
		// Rows run top to bottom in one session. Leave Room and Broadcast Reliable log nothing
		// before Start QuickGame creates a room and log their events after it, while the Send rows
		// log nothing even with a room.
		string[,] answers = {
			{ "Login", "OnUserLoggedIn() Fired." },
			{ "Load Leaderboard\nMetadata", "leaderboardInfo.leaderboardId -> your_leaderboard_id" },
			{ "Submit Score", "OnScoreSubmitted() Fired. leaderboardId: your_leaderboard_id" },
			{ "Load Leaderboard\nScores", "rawScore -> 100" },
			{ "Load Current Player's\nScore Data", "displayScore -> 100" },
			{ "Unlock\nAchievement", "OnAchievementUnlocked Fired. achievementId: achievement_id_to_be_unlocked" },
			{ "Increment\nAchievement", "OnAchievementIncremented() Fired." },
			{ "Load Achievements", "achievements.Count -> 2" },
			{ "Show All\nLeaderboards", "OnLeaderboardsDismissed() Fired." },
			{ "Show Achievements", "OnAchievementsDismissed() Fired." },
			{ "IsUserLoggedIn", "IsUserLoggedIn: True" },
			{ "Show Invitation Inbox", "OnInvitationInboxDismissed() Fired." },
			{ "Leave Room", "" },
			{ "Broadcast\nReliable Message", "" },
			{ "Start QuickGame", "OnQuickGameStarted() Fired." },
			{ "Broadcast\nReliable Message", "OnReliabeMessageBroadcasted() Fired. roomId: room_" },
			{ "Broadcast\nUnreliable Message", "OnUnreliableMessageBroadcasted() Fired." },
			{ "Send\nReliable Message", "" },
			{ "Send\nUnreliable Message", "" },
			{ "Leave Room", "OnDisconnectedFromRoom Fired." },
			{ "Invite Players\nto Room", "OnPlayersInvitedToRoom Fired. invitees.Count -> 0" },
			{ "Save Data\nto the Cloud", "dataSavedResult.localData.Length -> 8" },
			{ "Load Data\nfrom the Cloud", "dataLoadedResult.serverData.Length -> 8" },
			{ "Save Game", "OnGameSaved() Fired." },
			{ "Show Saved Games", "OnSavedGameLoaded() Fired. gameData.Length: 8" },
			{ "Logout", "OnUserLoggedOut() Fired." }
		};
		for (int i = 0; i < answers.GetLength(0); i++) {
			string logged = Click(answers[i, 0]);
			// An empty answer requires the click to log nothing; otherwise the answer only has to
			// appear somewhere in the output.
			if (answers[i, 1] == "") {
				Assert.Equal("", logged);
			} else {
				Assert.Contains(answers[i, 1], logged);
			}
		}

		Host.PressKey(KeyCode.Escape);
		Host.RunFrames(1);
		Assert.True(Host.QuitRequested);
	}

	[Fact]
	public void SignedOutCallsFailAndChangeNothing()
	{
		GameControllerScript game = Game.Race(1);
		// Logging out first makes GotoLeaderBoard from the race controller fail with the
		// not-logged-in error, and the failed call leaves the user signed out.
		GoogleGPGS.Instance().Logout();
		int mark = Host.Log.Count;
		game.GotoLeaderBoard();
		Assert.Contains("OnFailedToShowLeaderboards() Fired. Error: The user is not logged in.", Game.LogSince(mark));
		Assert.False(GoogleGPGS.Instance().IsUserLoggedIn());

		TestScreen();
		GoogleGPGS.Instance().Logout();
		Assert.Contains("OnFailedToSubmitScore() Fired.", Click("Submit Score"));
		Assert.Contains("OnFailedToStartQuickGame() Fired.", Click("Start QuickGame"));
		// A failed quick game leaves no current room, so the broadcast that follows logs nothing.
		Assert.Null(GoogleGPGS.Instance().GetCurrentRoom());
		Assert.Equal("", Click("Broadcast\nReliable Message"));
		Assert.Contains("OnFailedToSaveDataToCloud() Fired.", Click("Save Data\nto the Cloud"));
		Assert.Contains("OnFailedToLoadDataFromCloud() Fired.", Click("Load Data\nfrom the Cloud"));
		Assert.Contains("OnFailedToShowAchievements() Fired.", Click("Show Achievements"));
		Assert.Contains("IsUserLoggedIn: False", Click("IsUserLoggedIn"));
	}

	[Fact]
	public void TheListenerLogsEachEventOnceAndASecondListenerIsDestroyed()
	{
		Game.Boot();
		// Reloading the boot scene brings a second listener, which is expected to be destroyed. It
		// takes four frames for boot to hand off to the showroom.
		SceneManager.LoadScene("Scene Boot");
		Host.RunFrames(4);
		Assert.Equal("Scene Main", Host.ActiveScene);

		int mark = Host.Log.Count;
		GoogleGPGS.Instance().Logout();
		GoogleGPGS.Instance().Login();
		string logged = Game.LogSince(mark);
		// Assert.Single fails both when the line is missing and when two listeners each log it.
		Assert.Single(Regex.Matches(logged, "GoogleGPGSListener - OnUserLoggedOut\\(\\) Fired."));
		Assert.Single(Regex.Matches(logged, "GoogleGPGSListener - OnUserLoggedIn\\(\\) Fired."));
	}
}
