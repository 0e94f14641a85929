/*
 * Loads the scene named "Scene Main" as soon as this object starts.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class FirstLoading : MonoBehaviour {

	void Start () {
		SceneManager.LoadScene("Scene Main");
	}
}
