/*
 * Walks the scene flow. Boot must end in the showroom with the loader object gone and the listener
 * kept. Menu calls move between the showroom, level select and race, and Escape goes back to the
 * showroom, or requests quit when pressed in the showroom. Each hop runs frames before asserting,
 * because scene changes are only checked after frames have passed.
 */
using StandIn;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class NavigationTests
{
	[Fact]
	public void BootHandsOffToTheShowroomAndKeepsTheListener()
	{
		Game.Boot();

		Assert.Equal("Scene Main", Host.ActiveScene);
		Assert.Null(Game.Find("FirstLoading"));
		Assert.NotNull(Game.Get<GoogleGPGSListener>("GoogleGPGSListener"));
	}

	/// <summary>
	/// Runs four frames after Escape so the back navigation has finished loading before the caller
	/// asserts.
	/// </summary>
	static void Back()
	{
		Host.PressKey(KeyCode.Escape);
		Host.RunFrames(4);
	}

	[Fact]
	public void ButtonsAndTheBackKeyMoveBetweenTheScenes()
	{
		Game.Boot();
		Game.Menu.GotoLevelScene();
		// The loading panel is already active right after the call, before any frame runs.
		Assert.True(Game.Find("PanelLoading").activeSelf);
		Host.RunFrames(2);
		Assert.Equal("Scene Level", Host.ActiveScene);
		Back();
		Assert.Equal("Scene Main", Host.ActiveScene);

		Game.Menu.GotoLevelScene();
		Host.RunFrames(2);
		Game.Menu.GotoRaceScene(2);
		Host.RunFrames(2);
		Assert.Equal("Scene Race", Host.ActiveScene);
		Assert.Equal(2, Game.Pref("levelNum"));
		Assert.Equal(SceneState.INGAME, StateManager.sceneState);
		Back();
		Assert.Equal("Scene Main", Host.ActiveScene);
		// Leaving the race by Escape also resets the scene state to MAIN.
		Assert.Equal(SceneState.MAIN, StateManager.sceneState);

		Game.Menu.GotoLevelScene();
		Host.RunFrames(2);
		Game.Menu.GotoMainScene();
		Host.RunFrames(2);
		Assert.Equal("Scene Main", Host.ActiveScene);
		// Returning to the showroom by button does not request quit; only Escape pressed there
		// does.
		Assert.False(Host.QuitRequested);
		Back();
		Assert.True(Host.QuitRequested);
	}
}
