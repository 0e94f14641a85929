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
}
