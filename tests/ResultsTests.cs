/*
 * Checks the results screen at the end of a race. Finish writes the hit, jump, drift and distance
 * counters into the HUD texts, ends the mission and runs three seconds so the results fill in. The
 * facts then read the total, completion rate, record flag, unlock message and buttons, along with
 * the leaderboard and advertisement log lines that appear later. Each reward level is raced and
 * won in turn to check its unlock.
 */
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ResultsTests
{
	/// <summary>
	/// Ends the race with the HUD counters at these values and lets the results play out.
	/// </summary>
	static GameControllerScript Finish(GameControllerScript game, int hits, int jumps, int drifts, int distance)
	{
		// The counters are written into these texts before OnMissionEnd, because the results are
		// read back from them.
		VehicleCamera hud = Camera.main.GetComponent<VehicleCamera>();
		hud.TextHitCounter.text = hits.ToString();
		hud.TextJumpCounter.text = jumps.ToString();
		hud.TextDriftCounter.text = drifts.ToString();
		Game.Get<Text>("CANVAS/ImageTotalDrive/TextTotalDrive").text = distance.ToString();
		game.OnMissionEnd();
		Game.Seconds(3f);
		return game;
	}

	[Fact]
	public void AWinSumsTheScoreKeepsTheRecordAndUnlocksTheNextLevel()
	{
		GameControllerScript game = Game.Race(1);
		GoogleGPGS.Instance().Logout();
		int mark = Host.Log.Count;

		// These counters give a total of 201, above level 1's 75 target. The result is 100 %, a
		// new saved total, level 2 unlocked with its message and the Next button shown.
		Finish(game, 100, 20, 30, 50);

		Assert.Equal("201", game.TextTotalCounter.text);
		Assert.Equal("20", game.TextJumpCounter.text);
		Assert.Equal("Completed 100 %", game.TextRatePercent.text);
		Assert.Equal(201, Game.Pref("totalScore"));
		Assert.True(game.ImageNewRecord.activeSelf);
		Assert.Equal(1, Game.Pref("2_unlockedLevel"));
		Assert.Equal(2, Game.Pref("lastUnlockedLevel"));
		Assert.Equal("LEVEL 2 UNLOCKED !", game.TextMessage.text);
		Assert.False(game.ImageGift.activeSelf);
		Assert.True(Game.Find("ButtonNext").activeSelf);
		// Logged out before the finish, the user ends up signed in, and the score is submitted and
		// the leaderboard shown.
		Assert.True(GoogleGPGS.Instance().IsUserLoggedIn());
		Assert.Contains("OnScoreSubmitted() Fired. leaderboardId: YOUR_LEADERBOARD_ID", Game.LogSince(mark));
		Assert.Contains("OnLeaderboardsDismissed() Fired.", Game.LogSince(mark));
		Assert.DoesNotContain("[ads]", Game.LogSince(mark));
		// The advertisement appears only after two more seconds, not when the results open.
		Game.Seconds(2f);
		Assert.Contains("[ads] advertisement shown", Game.LogSince(mark));
	}

	[Fact]
	public void ALossOnTheNewestLevelHidesNextAndATieIsNoRecord()
	{
		GameControllerScript game = Game.Race(3, "3_unlockedLevel");
		// The saved total of 101 is expected to tie this run's total, so the record image stays
		// hidden and the saved value is left unchanged.
		PlayerPrefs.SetInt("totalScore", 101);
		int mark = Host.Log.Count;

		Finish(game, 100, 0, 0, 0);

		// Below the target the level is lost: no message, lastUnlockedLevel stays 3, Next is
		// hidden on this newest unlocked level, and no score submit or advertisement follows.
		Assert.Equal("Completed 46 %", game.TextRatePercent.text);
		Assert.False(game.ImageNewRecord.activeSelf);
		Assert.Equal(101, Game.Pref("totalScore"));
		Assert.Equal(3, Game.Pref("lastUnlockedLevel"));
		Assert.Equal("", game.TextMessage.text);
		Assert.False(Game.Find("ButtonNext").activeSelf);
		Game.Seconds(2f);
		Assert.DoesNotContain("OnScoreSubmitted", Game.LogSince(mark));
		Assert.DoesNotContain("[ads]", Game.LogSince(mark));
	}

	[Fact]
	public void EachRewardLevelUnlocksItsItem()
	{
		var rewards = new[] {
			new { level = 4, pref = "1_unlocked", message = "A PICKUP UNLOCKED !" },
			new { level = 8, pref = "2_unlocked", message = "MUSCLE CAR UNLOCKED !" },
			new { level = 11, pref = "3_unlocked", message = "RACING CAR UNLOCKED !" },
			new { level = 14, pref = "unlockedFreeDrive", message = "FREE DRIVE MODE UNLOCKED !" },
			new { level = 18, pref = "6_unlocked", message = "SAHIN UNLOCKED !" },
			new { level = 20, pref = "unlockedHandBrake", message = "HANDBRAKE UNLOCKED !" },
			new { level = 22, pref = "4_unlocked", message = "SPORTSCAR UNLOCKED !" },
			new { level = 28, pref = "unlockedDayNightToggle", message = "DAY / NIGHT UNLOCKED !" }
		};
		foreach (var reward in rewards) {
			// Each reward level has to be unlocked before it can be raced. 3000 points beats every
			// goal in the 75 to 2250 range, and the win sets the listed pref with its message,
			// gift image and sound.
			GameControllerScript game = Finish(Game.Race(reward.level, reward.level + "_unlockedLevel"), 3000, 0, 0, 0);
			Assert.Equal(1, Game.Pref(reward.pref));
			Assert.Equal(reward.message, game.TextMessage.text);
			Assert.True(game.ImageGift.activeSelf);
			Assert.True(game.audioSourceGift.isPlaying);
		}
	}

	[Fact]
	public void ResultButtonsGoToTheNextUnlockedLevelReplayOrTheShowroom()
	{
		GameControllerScript game = Game.Race(1, "3_unlockedLevel");
		// From level 1, Next loads level 2. From level 3, with nothing later unlocked, it loads
		// level 3 again.
		game.GotoNextScene();
		Assert.True(game.PanelLoading.activeSelf);
		Host.RunFrames(2);
		Assert.Equal(2, Game.Pref("levelNum"));
		Assert.Equal("LEVEL 2", Game.Get<Text>("TextLevelName").text);

		game = Game.Race(3, "3_unlockedLevel");
		game.GotoNextScene();
		Host.RunFrames(2);
		Assert.Equal("LEVEL 3", Game.Get<Text>("TextLevelName").text);

		// Replay reloads the same level, and GotoMainScene returns to the showroom.
		Game.Get<GameControllerScript>("GAMECONTROLLER").ReplayScene();
		Host.RunFrames(2);
		Assert.Equal("Scene Race", Host.ActiveScene);
		Assert.Equal("LEVEL 3", Game.Get<Text>("TextLevelName").text);

		Game.Get<GameControllerScript>("GAMECONTROLLER").GotoMainScene();
		Host.RunFrames(2);
		Assert.Equal("Scene Main", Host.ActiveScene);
	}
}
