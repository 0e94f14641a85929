/*
 * Covers the race scene through its GameControllerScript. Game.Race opens a level with optional
 * unlock prefs, and the tests then read the level settings, spawned car, lighting, HUD panels,
 * checkpoints, platform chaining and the public unlock and score calls. Game.Seconds advances time
 * so the startup countdown, level timer and short-lived panels can be checked at fixed points.
 * Some facts reboot or reload the race scene partway through, and then the controller has to be
 * looked up again from the GAMECONTROLLER object.
 */
using StandIn;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class RaceTests
{
	[Fact]
	public void StartAppliesTheLevelAndSpawnsTheChosenCar()
	{
		// Level 2 runs 20 seconds with a 150-point target. The handbrake button shows only because
		// unlockedHandBrake is passed.
		GameControllerScript game = Game.Race(2, "unlockedHandBrake");

		Assert.Equal(20f, game.GetCurrentLevelDuration());
		Assert.Equal("LEVEL 2", game.TextLevelName.text);
		Assert.Equal("Target 150 pts", game.TextMinScore.text);
		Assert.True(Game.Find("4/Checkpoint Zone/CheckPoint (0)").activeSelf);
		// Level 2 turns night on: NightIsOn reads 1, both suns are off, a lamp is lit and the
		// night skybox is used.
		Assert.Equal(1, Game.Pref("NightIsOn"));
		Assert.False(Game.Lit("Sun (0)"));
		Assert.False(Game.Lit("Sun (1)"));
		Assert.True(Game.Lit("Lamp (1)"));
		Assert.Equal("Skybox Night", RenderSettings.skybox.name);
		// With no car pref set, PoliceCar is spawned at x 20, unfrozen, under active control,
		// followed by the camera and with its lights on.
		GameObject car = Game.Player;
		Assert.Equal("PoliceCar(Clone)", car.name);
		Assert.Equal(20f, car.transform.position.x);
		Assert.Equal(RigidbodyConstraints.None, car.GetComponent<Rigidbody>().constraints);
		Assert.True(car.GetComponent<VehicleControl>().enabled && car.GetComponent<VehicleControl>().activeControl);
		Assert.Same(car.transform, Camera.main.GetComponent<VehicleCamera>().target);
		Assert.True(car.GetComponent<PoliceLights>().activeLight);
		Assert.True(Game.Find("HandBrake").activeSelf);
		Assert.False(game.PanelTutorial.activeSelf);
		// On level 2 the tutorial stays hidden and the countdown waits at 3 with the game paused.
		Assert.Equal("3", game.StartupTimer.text);
		Assert.Equal(GameState.PAUSED, StateManager.gameState);

		Game.Boot();
		// Selecting car 1 before opening level 1 spawns Pickup instead. Level 1 shows the tutorial
		// with an empty countdown, hides the handbrake and runs in daylight with the car lights
		// off.
		PlayerPrefs.SetInt("MainSceneActiveCar", 1);
		Game.Menu.GotoLevelScene();
		Host.RunFrames(2);
		Game.Menu.GotoRaceScene(1);
		Host.RunFrames(2);
		Assert.Equal("Pickup(Clone)", Game.Player.name);
		Assert.True(Game.Find("PanelTutorial").activeSelf);
		Assert.Equal("", Game.Get<Text>("StartupTimer").text);
		Assert.False(Game.Find("HandBrake").activeSelf);
		Assert.True(Game.Lit("Sun (1)"));
		Assert.False(Game.Lit("Pickup(Clone)/FrontLight/LightL"));
	}

	[Fact]
	public void CountdownStartsTheTimerWhichEndsTheMission()
	{
		GameControllerScript game = Game.Race(1);

		// On level 1, hiding the tutorial is what starts the countdown at 3.
		game.HidePanelTutorial();
		Assert.False(game.PanelTutorial.activeSelf);
		Assert.Equal("3", game.StartupTimer.text);
		Game.Seconds(1f);
		Assert.Equal("2", game.StartupTimer.text);
		Game.Seconds(2f);
		// Three seconds after the countdown starts, its panel is gone and the game is PLAYING.
		Assert.False(Game.Find("PanelStartupTimer").activeSelf);
		Assert.Equal(GameState.PLAYING, StateManager.gameState);
		Game.Seconds(1f);
		Assert.Equal("18", game.TextTimer.text);

		// Sixteen more seconds run the timer to 0. That opens the results, pauses the game,
		// deactivates the car and shows level 1's 75 target.
		Game.Seconds(16f);
		Assert.True(game.PanelResults.activeSelf);
		Assert.Equal("0", game.TextTimer.text);
		Assert.Equal(GameState.PAUSED, StateManager.gameState);
		Assert.False(Game.Find("PoliceCar(Clone)").activeSelf);
		Assert.Equal("Target 75", game.TextMinScoreResult.text);
	}

	[Fact]
	public void ACheckpointAddsTheLevelsTimeOncePerPassAndNoneTheWrongWay()
	{
		GameControllerScript game = Game.Race(1);
		GameObject checkpoint = Game.Find("0/Checkpoint Zone/CheckPoint (0)");

		// A second Enter during the same pass adds nothing: level 1's 20 seconds plus one
		// 10-second bonus gives 30, and the popup reads + 10.
		Host.Trigger(checkpoint, Game.Player, "Enter");
		Host.Trigger(checkpoint, Game.Player, "Enter");
		Assert.Equal(30f, game.GetCurrentLevelDuration());
		Assert.True(game.PanelCheckpointTime.activeSelf);
		Assert.Equal("+ 10", game.TextCheckpointTime.text);
		// After 1.1 s the popup has closed and the collider is enabled again, so the next pass can
		// count.
		Game.Seconds(1.1f);
		Assert.True(checkpoint.GetComponent<BoxCollider>().enabled);
		Assert.False(game.PanelCheckpointTime.activeSelf);

		game.ShowHideWrongWay(true);
		Assert.True(game.PanelWrongway.activeSelf);
		// While the wrong-way panel is up, the checkpoint adds no time but still disables its
		// collider, which comes back after 1.1 s.
		Host.Trigger(checkpoint, Game.Player, "Enter");
		Assert.Equal(30f, game.GetCurrentLevelDuration());
		Assert.False(checkpoint.GetComponent<BoxCollider>().enabled);
		Game.Seconds(1.1f);
		Assert.True(checkpoint.GetComponent<BoxCollider>().enabled);
	}

	[Fact]
	public void EnteringAPlatformAttachesTheNextInTheLevelsOrder()
	{
		GameControllerScript game = Game.Race(3);

		Host.Trigger(Game.Find("0/ConnectionPoint (0)"), Game.Player, "Enter");
		// Level 3's order starts with platform 2. Entering platform 0's connection point moves
		// platform 2 so that its own connection point lands at (200, 1, 0), which puts platform
		// 2's root at x 190. The navigation image switches to Navigation 2, the used point's
		// collider turns off and the new one turns on.
		Assert.Equal(new Vector3(200f, 1f, 0f).ToString(), Game.Find("2/ConnectionPoint (0)").transform.position.ToString());
		Assert.Equal(190f, Game.Find("2").transform.position.x);
		Assert.Equal(30f, Game.Find("StartPoint").transform.position.x);
		Assert.Equal("Navigation 2", Game.Get<Image>("ImageNavigation").sprite.name);
		Assert.False(Game.Get<BoxCollider>("0/ConnectionPoint (0)").enabled);
		Assert.True(Game.Get<BoxCollider>("2/ConnectionPoint (0)").enabled);
		Assert.True(game.audioSourcePoliceRadio.isPlaying);

		// The order {2, 0} wraps round: 2, then 0, then 2 again.
		Host.Trigger(Game.Find("2/ConnectionPoint (0)"), Game.Player, "Enter");
		// Each further attach places the next platform in the order a further 190 along x: 190,
		// then 380, then 570.
		Assert.Equal(380f, Game.Find("0").transform.position.x);
		Host.Trigger(Game.Find("0/ConnectionPoint (0)"), Game.Player, "Enter");
		Assert.Equal(570f, Game.Find("2").transform.position.x);
	}

	[Fact]
	public void FreeDriveAttachesOneOfTheOtherPlatforms()
	{
		// Level 0 is free drive. The test only requires that exactly one platform other than 0
		// ends up at the attach point, and that the navigation image names it.
		Game.Race(0);

		Host.Trigger(Game.Find("0/ConnectionPoint (0)"), Game.Player, "Enter");

		int attached = 0;
		for (int i = 0; i < 5; i++) {
			if (Game.Find(i + "/ConnectionPoint (0)").transform.position.ToString() == new Vector3(200f, 1f, 0f).ToString()) {
				Assert.NotEqual(0, i);
				Assert.Equal("Navigation " + i, Game.Get<Image>("ImageNavigation").sprite.name);
				attached++;
			}
		}
		Assert.Equal(1, attached);
	}

	[Fact]
	public void TheLevelTableSetsEachLevelAndKeepsDefaultsOutsideIt()
	{
		GameControllerScript game = Game.Race(0);
		// Level 0 keeps the default values: 900 s duration, 10 s per checkpoint, a 10 pts target
		// and level number 0.
		Assert.Equal(900f, game.GetCurrentLevelDuration());
		Assert.Equal(10f, game.GetCheckpointPlusTime());
		Assert.Equal("Target 10 pts", game.TextMinScore.text);
		Assert.Equal(0, game.GetLevelNum());

		// Levels 5 and 30 each set their own values. Level 40 shows LEVEL 1 with a 1000 pts
		// target, zero duration and a 2 s checkpoint bonus, and it shows the tutorial.
		int[] levels = { 5, 30, 40 };
		foreach (int level in levels) {
			PlayerPrefs.SetInt("levelNum", level);
			SceneManager.LoadScene("Scene Race");
			Host.RunFrames(2);
			// Reloading the scene replaces the controller, so it is looked up again on every pass.
			game = Game.Get<GameControllerScript>("GAMECONTROLLER");
			if (level == 5) {
				Assert.Equal(12f, game.GetCheckpointPlusTime());
				Assert.False(Game.Find("2/Checkpoint Zone/CheckPoint (0)").activeSelf);
				Assert.True(Game.Find("1/Checkpoint Zone/CheckPoint (0)").activeSelf);
				Assert.False(Game.Find("3/Checkpoint Zone/CheckPoint (0)").activeSelf);
			} else if (level == 30) {
				Assert.Equal("Target 2250 pts", game.TextMinScore.text);
				Assert.Equal(50f, game.GetCurrentLevelDuration());
				Assert.False(Game.Lit("Sun (0)"));
			} else {
				Assert.Equal("LEVEL 1", game.TextLevelName.text);
				Assert.Equal("Target 1000 pts", game.TextMinScore.text);
				Assert.Equal(0f, game.GetCurrentLevelDuration());
				Assert.Equal(2f, game.GetCheckpointPlusTime());
				Assert.False(Game.Find("2/Checkpoint Zone/CheckPoint (0)").activeSelf);
				Assert.True(game.PanelTutorial.activeSelf);
			}
		}
	}

	[Fact]
	public void TheOtherPublicCallsUnlockScoreAndShow()
	{
		GameControllerScript game = Game.Race(1);

		// Car unlocks are saved as N_unlocked and level unlocks as N_unlockedLevel.
		game.UnlockCar(3);
		game.UnlockLevel(7);
		game.UnlockFreeDriveLevel();
		game.UnlockDayNightToggle();
		Assert.Equal(1, Game.Pref("3_unlocked"));
		Assert.Equal(1, Game.Pref("7_unlockedLevel"));
		Assert.Equal(1, Game.Pref("unlockedFreeDrive"));
		Assert.Equal(1, Game.Pref("unlockedDayNightToggle"));

		// Scores add up, 50 + 25 = 75, and the sum is saved to totalScore at once.
		game.UpdateScore(50);
		game.UpdateScore(25);
		Assert.Equal(75, game.GetTotalScore());
		Assert.Equal(75, Game.Pref("totalScore"));

		game.PlayCarPassSound();
		Assert.True(game.audioSourceCarPass.isPlaying);
		game.ShowCheckpointTime(true);
		Assert.True(game.PanelCheckpointTime.activeSelf);
	}
}
