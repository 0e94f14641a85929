/*
 * Exercises the showroom scene. On boot, every displayed car is frozen with driving and damage
 * turned off, the free car is selected and saved, and the user is signed in. Arrow buttons and
 * swipes move the camera between car stops over a short tween, save MainSceneActiveCar and allow
 * Start only for unlocked cars. The stop position starts over whenever the showroom is reopened.
 * Further facts switch day and night, open the leaderboard and use the TEST_ lock and unlock
 * calls.
 */
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShowroomTests
{
	[Fact]
	public void StartFreezesTheCarsSelectsTheFreeCarAndSignsIn()
	{
		// Logging out before Boot shows that the showroom's start signs the user back in.
		GoogleGPGS.Instance().Logout();
		Game.Boot();

		// Six cars carry the Player tag, and each one is frozen with VehicleControl and
		// VehicleDamage disabled.
		Assert.Equal(6, GameObject.FindGameObjectsWithTag("Player").Length);
		foreach (GameObject car in GameObject.FindGameObjectsWithTag("Player")) {
			Assert.Equal(RigidbodyConstraints.FreezeAll, car.GetComponent<Rigidbody>().constraints);
			Assert.False(car.GetComponent<VehicleControl>().enabled);
			Assert.False(car.GetComponent<VehicleDamage>().enabled);
		}
		// With no saved choice, car 5 is selected and unlocked: its road blocker is hidden, the
		// power bar is at 0.75 and the unlock text reads FREE.
		Assert.Equal(5, Game.Pref("MainSceneActiveCar"));
		Assert.Equal(1, Game.Pref("5_unlocked"));
		Button start = Game.Get<Button>("ButtonStart");
		Assert.True(start.interactable);
		Assert.Equal("Start", start.GetComponent<Image>().sprite.name);
		Assert.False(Game.Get<MeshRenderer>("RoadBlocker2 (5)").enabled);
		Assert.Equal(0.75f, Game.Get<RectTransform>("ImagePower").localScale.x);
		Assert.Equal("FREE", Game.Get<Text>("TextUnlockConditions").text);
		// The showroom opens in daylight, and the day/night toggle is hidden.
		Assert.True(Game.Lit("Sun (1)"));
		Assert.False(Game.Lit("Lamp (0)"));
		Assert.False(Game.Find("PlaneR").activeSelf);
		Assert.Equal("Skybox Day", RenderSettings.skybox.name);
		Assert.False(Game.Find("ToggleDayNight").activeSelf);
		Assert.True(GoogleGPGS.Instance().IsUserLoggedIn());
	}

	[Fact]
	public void ArrowsMoveToTheNextStopAndWrapAndStartAgainAfterARace()
	{
		Game.Boot();
		Transform camera = Camera.main.transform;

		// From the starting view, right moves the camera to x 106 and saves car 1. Car 1 is
		// locked, so Start is disabled, its blocker shows and the text gives the level that
		// unlocks it.
		Game.Menu.OnSelectCar(true);
		Game.Seconds(0.5f);
		Assert.Equal(106f, camera.position.x);
		Assert.Equal(1, Game.Pref("MainSceneActiveCar"));
		Assert.False(Game.Get<Button>("ButtonStart").interactable);
		Assert.True(Game.Get<MeshRenderer>("RoadBlocker2 (1)").enabled);
		Assert.Equal("IN LEVEL 4", Game.Get<Text>("TextUnlockConditions").text);
		Assert.Equal(1f, Game.Get<RectTransform>("ImagePower").localScale.x);

		// Two lefts from car 1 reach x 63 with car 4, and a right from there goes to x 116 with
		// car 5, where Start is enabled again.
		Game.Menu.OnSelectCar(false);
		Game.Seconds(0.5f);
		Game.Menu.OnSelectCar(false);
		Game.Seconds(1f);
		Assert.Equal(63f, camera.position.x);
		Assert.Equal(4, Game.Pref("MainSceneActiveCar"));
		Game.Menu.OnSelectCar(true);
		Game.Seconds(1f);
		Assert.Equal(116f, camera.position.x);
		Assert.Equal(5, Game.Pref("MainSceneActiveCar"));
		Assert.True(Game.Get<Button>("ButtonStart").interactable);

		// After two quick rights, a race and a return to the showroom, the next right lands on x
		// 106 and car 1 again, so the stop position is reset when the showroom loads.
		Game.Menu.OnSelectCar(true);
		Game.Seconds(0.5f);
		Game.Menu.OnSelectCar(true);
		Game.Menu.GotoLevelScene();
		Host.RunFrames(2);
		Game.Menu.GotoRaceScene(1);
		Host.RunFrames(2);
		Game.Get<GameControllerScript>("GAMECONTROLLER").GotoMainScene();
		Host.RunFrames(2);
		Game.Menu.OnSelectCar(true);
		Game.Seconds(0.5f);
		Assert.Equal(106f, Camera.main.transform.position.x);
		Assert.Equal(1, Game.Pref("MainSceneActiveCar"));
	}

	[Fact]
	public void ASwipeEitherWayMovesToTheNextStopAndSavesThatCar()
	{
		Game.Boot();
		GameObject panel = Game.Find("PanelSwipe");

		// A drag from 300 to 100 moves to x 102 and saves locked car 2. The reverse drag moves to
		// x 113 and car 1.
		Host.Drag(panel, 300f, 100f);
		Game.Seconds(0.5f);
		Assert.Equal(102f, Camera.main.transform.position.x);
		Assert.Equal(2, Game.Pref("MainSceneActiveCar"));
		Assert.False(Game.Get<Button>("ButtonStart").interactable);

		Host.Drag(panel, 100f, 300f);
		Game.Seconds(0.5f);
		Assert.Equal(113f, Camera.main.transform.position.x);
		Assert.Equal(1, Game.Pref("MainSceneActiveCar"));

		// Back in the showroom, the next swipe starts again from the first stop.
		Host.Drag(panel, 300f, 100f);
		Game.Menu.GotoLevelScene();
		Host.RunFrames(2);
		Game.Menu.GotoMainScene();
		Host.RunFrames(2);
		// The panel is looked up again because the scene reload replaced it.
		Host.Drag(Game.Find("PanelSwipe"), 300f, 100f);
		Game.Seconds(0.5f);
		Assert.Equal(102f, Camera.main.transform.position.x);
		Assert.Equal(2, Game.Pref("MainSceneActiveCar"));
	}

	[Fact]
	public void DayAndNightSwitchFlipsTheLightsSunsAndSkybox()
	{
		Game.Boot();

		// Each call flips NightIsOn between 1 and 0 and switches lamps, car lights, PlaneR, both
		// suns, and the render and camera skyboxes together.
		Game.Menu.SetDayNightDrive();
		Assert.Equal(1, Game.Pref("NightIsOn"));
		Assert.True(Game.Lit("Lamp (2)"));
		Assert.True(Game.Lit("LightL"));
		Assert.True(Game.Find("PlaneR").activeSelf);
		Assert.False(Game.Lit("Sun (0)"));
		Assert.False(Game.Lit("Sun (1)"));
		Assert.Equal("Skybox Night", RenderSettings.skybox.name);
		Assert.Equal("Skybox Night", Camera.main.GetComponent<Skybox>().material.name);

		Game.Menu.SetDayNightDrive();
		Assert.Equal(0, Game.Pref("NightIsOn"));
		Assert.False(Game.Lit("Lamp (2)"));
		Assert.True(Game.Lit("Sun (0)"));
		Assert.Equal("Skybox Day", Camera.main.GetComponent<Skybox>().material.name);
	}

	[Fact]
	public void LeaderboardButtonSignsInAndShowsTheLeaderboard()
	{
		Game.Boot();
		GoogleGPGS.Instance().Logout();
		int mark = Host.Log.Count;

		// Called while signed out, the leaderboard call signs in first and then shows the board.
		Game.Menu.GotoLeaderBoard();

		Assert.True(GoogleGPGS.Instance().IsUserLoggedIn());
		Assert.Contains("OnLeaderboardsDismissed() Fired.", Game.LogSince(mark));
	}

	[Fact]
	public void TestButtonsLockAndUnlockAllCarsAndLevels()
	{
		Game.Boot();
		Game.Menu.TEST_UNLOCKAllCars();
		for (int car = 1; car <= 6; car++) {
			Assert.Equal(1, Game.Pref(car + "_unlocked"));
		}
		// Locking clears 6_unlocked but keeps car 5 unlocked and selected.
		Game.Menu.TEST_LockAllCarButFirst();
		Assert.Equal(0, Game.Pref("6_unlocked"));
		Assert.Equal(1, Game.Pref("5_unlocked"));
		Assert.Equal(5, Game.Pref("MainSceneActiveCar"));

		Game.Menu.GotoLevelScene();
		Host.RunFrames(2);
		// Level unlocks are run from the level scene. Unlocking sets every level up to 31 plus the
		// free drive, day/night and handbrake prefs. Locking leaves level 1 and clears the free
		// drive and handbrake.
		Game.Menu.TEST_UNLOCKAllLevels();
		Assert.Equal(1, Game.Pref("31_unlockedLevel"));
		Assert.Equal(1, Game.Pref("unlockedFreeDrive"));
		Assert.Equal(1, Game.Pref("unlockedDayNightToggle"));
		Assert.Equal(1, Game.Pref("unlockedHandBrake"));
		Game.Menu.TEST_LockAllLevelsButFirst();
		Assert.Equal(0, Game.Pref("30_unlockedLevel"));
		Assert.Equal(1, Game.Pref("1_unlockedLevel"));
		Assert.Equal(0, Game.Pref("unlockedFreeDrive"));
		Assert.Equal(0, Game.Pref("unlockedHandBrake"));
	}
}
