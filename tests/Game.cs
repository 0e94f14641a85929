using System.Collections.Generic;
using StandIn;
using UnityEngine;
using Xunit;

// The engine's state is one per process, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the game as the example does: the example's scene builders, through the stand-in's host
/// hooks.
/// </summary>
public static class Game
{
	static Game()
	{
		Scenes.Register();
	}

	/// <summary>
	/// A fresh start at "Scene Boot", on into the showroom.
	/// </summary>
	public static void Boot()
	{
		Host.LoadFirstScene("Scene Boot");
		Host.RunFrames(2);
	}

	/// <summary>
	/// From a fresh start through the level select into a race; the prefs named are set to 1 first.
	/// </summary>
	public static GameControllerScript Race(int level, params string[] prefs)
	{
		Boot();
		foreach (string pref in prefs) {
			PlayerPrefs.SetInt(pref, 1);
		}
		Menu.GotoLevelScene();
		Host.RunFrames(2);
		Menu.GotoRaceScene(level);
		Host.RunFrames(2);
		return Get<GameControllerScript>("GAMECONTROLLER");
	}

	public static MainSceneControllerScript Menu { get { return Get<MainSceneControllerScript>("MAIN SCENE CONTROLLER"); } }

	public static GameObject Player { get { return GameObject.FindGameObjectsWithTag("Player")[0]; } }

	public static void Seconds(float seconds)
	{
		Host.RunFrames(Mathf.RoundToInt(seconds / Host.FrameTime));
	}

	public static GameObject Find(string name)
	{
		return Host.FindAny(name);
	}

	public static T Get<T>(string name) where T : class
	{
		return Host.FindAny(name).GetComponent<T>();
	}

	public static int Pref(string key)
	{
		return PlayerPrefs.GetInt(key);
	}

	public static bool Lit(string name)
	{
		return Get<Light>(name).enabled;
	}

	/// <summary>
	/// The log lines written since the given count, joined.
	/// </summary>
	public static string LogSince(int mark)
	{
		return string.Join("\n", Host.Log.GetRange(mark, Host.Log.Count - mark));
	}
}
