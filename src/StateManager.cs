/*
 * Keeps the current scene and game state in static fields, readable without any StateManager
 * instance.
 */
using UnityEngine;
public enum SceneState
{
	MAIN,
	INGAME
}
public enum GameState
{
	PLAYING,
	PAUSED
}
public enum ControlMode
{
    simple = 1,
	touch
}
public class StateManager : MonoBehaviour
{
	public static GameState gameState;
	public static SceneState sceneState;
}
