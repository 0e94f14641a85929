/*
 * Checks the level-select screen. ToLevels boots the game, seeds a saved total score and the given
 * unlock prefs, then opens the level scene and runs two frames. The facts then read the built
 * level buttons, the goal list stored under "pts", the feature toggles and the scroll position.
 * The two facts differ only in which prefs are seeded, so each assertion shows how one pref
 * appears in the UI.
 */
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelSelectTests
{
	/// <summary>
	/// Prefs are written after Boot and before GotoLevelScene, so they are already saved when the
	/// level screen is built. Each named pref is set to 1.
	/// </summary>
	static void ToLevels(params string[] unlocked)
	{
		Game.Boot();
		PlayerPrefs.SetInt("totalScore", 1234);
		foreach (string pref in unlocked) {
			PlayerPrefs.SetInt(pref, 1);
		}
		Game.Menu.GotoLevelScene();
		Host.RunFrames(2);
	}

	[Fact]
	public void ShowsReputationUnlocksAndScaledGoalsAndScrollsToTheLastUnlockedLevel()
	{
		ToLevels("3_unlockedLevel", "unlockedFreeDrive");

		Assert.Equal("1234 pts", Game.Get<Text>("TextReputation").text);
		Assert.True(Game.Get<Button>("ButtonLevel (3)").interactable);
		Assert.Equal("Completed", Game.Get<Image>("ButtonLevel (3)/ImageLocked").sprite.name);
		Assert.Equal(Color.yellow, Game.Get<Text>("ButtonLevel (3)/TextLevel").color);
		Assert.False(Game.Get<Button>("ButtonLevel (2)").interactable);
		Assert.Equal(Color.gray, Game.Get<Image>("ButtonLevel (2)").color);
		Assert.True(Game.Get<Button>("ButtonFreeDrive").interactable);
		Assert.Equal(Color.yellow, Game.Get<Text>("ButtonFreeDrive/Text").color);
		Assert.False(Game.Get<Toggle>("ToggleDayNight").interactable);
		Assert.Equal(Color.gray, Game.Get<Image>("ToggleDayNight/BG").color);

		// The stored list holds 30 goals, where entry i is the goal for level i + 1: 75 for level
		// 1 and 2250 for level 30, the same targets the race shows. Level 31 has no entry in the
		// list but still shows 1550.
		Assert.Equal("150 pts", Game.Get<Text>("ButtonLevel (2)/TextMinScore (2)").text);
		string[] goals = PlayerPrefs.GetString("pts").Split(',');
		Assert.Equal(30, goals.Length);
		Assert.Equal("75", goals[0]);
		Assert.Equal("2250", goals[29]);
		Assert.Equal("1550 pts", Game.Get<Text>("ButtonLevel (31)/TextMinScore (31)").text);
		Assert.Equal(3, Game.Pref("lastUnlockedLevel"));
		Assert.Equal(31, Game.Pref("totalLevelCount"));
		// With lastUnlockedLevel 3 of 31 levels, 1 - 3/31 + 1/62 = 1 - 6/62 + 1/62 = 57/62, about
		// 0.919. The comparison uses five decimal places.
		Assert.Equal(1f - 3f / 31f + 1f / 62f, Game.Get<ScrollRect>("Scroll").verticalNormalizedPosition, 5);
	}

	[Fact]
	public void LevelThirtyOneStaysDisabledAndLockedFreeDriveAndUnlockedToggleFollowTheirPrefs()
	{
		ToLevels("31_unlockedLevel", "unlockedDayNightToggle");

		// Level 31 stays non-interactable even with its unlock pref set, yet lastUnlockedLevel
		// still records 31.
		Assert.False(Game.Get<Button>("ButtonLevel (31)").interactable);
		Assert.Equal(31, Game.Pref("lastUnlockedLevel"));
		Assert.False(Game.Get<Button>("ButtonFreeDrive").interactable);
		Assert.Equal(Color.gray, Game.Get<Image>("ButtonFreeDrive/Image").color);
		Assert.True(Game.Get<Toggle>("ToggleDayNight").interactable);
		Assert.Equal(Color.yellow, Game.Get<Text>("ToggleDayNight/TextToggle").color);
	}
}
