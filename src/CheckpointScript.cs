/*
 * Grants bonus time when the player passes. The trigger collider is switched off on entry so that
 * one pass counts once, and time is added and shown unless the car is going the wrong way. A
 * coroutine turns the collider back on and hides the panel about a second later.
 */
using UnityEngine;
using System.Collections;

public class CheckpointScript : MonoBehaviour {

	private GameObject gameController; 
	private Animator animPanelCheckpointTimer; 
	
	void Start () {

		gameController = GameObject.Find ("GAMECONTROLLER");
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.transform.root.CompareTag("Player"))
		{
			GetComponent<BoxCollider> ().enabled = false;

			if (gameController.GetComponent<GameControllerScript> ().GetWrongWayValue () == false) {
				gameController.GetComponent<GameControllerScript> ().PanelCheckpointTime.SetActive (true);

				float checkpointTime = gameController.GetComponent<GameControllerScript> ().GetCheckpointPlusTime ();
				gameController.GetComponent<GameControllerScript> ().UpdateGameDuration (checkpointTime);
				gameController.GetComponent<GameControllerScript> ().TextCheckpointTime.text = "+ " + checkpointTime;
			}

			StartCoroutine("EnableBoxCollider");
		}
	}

	private IEnumerator EnableBoxCollider()
	{
		float elapsed = 0f;
		// Adds frame time until at least one second has passed; the panel is hidden even if the
		// wrong-way check kept it from being shown.
		while(elapsed < 1f)
		{
			yield return null;
			elapsed += Time.deltaTime;
		}
		GetComponent<BoxCollider>().enabled = true;
		gameController.GetComponent<GameControllerScript>().PanelCheckpointTime.SetActive(false);

		StopCoroutine("EnableBoxCollider");
	}
}
