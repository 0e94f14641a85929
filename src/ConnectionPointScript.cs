/*
 * Chains track platforms as the player drives. On entry, the next platform is chosen: from the
 * game controller on numbered levels, or at random among the others on level 0. It is moved in x
 * and z so its ConnectionPoint (0) lands on the active platform's ConnectionPoint (1). Then
 * StartPoint is moved, the active platform's entry trigger is turned off, the new platform becomes
 * active, the navigation sprite is swapped, the radio sound plays and the new platform's entry
 * trigger is armed. activePlatform is static, so every instance shares it and each Start resets it
 * to 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class ConnectionPointScript : MonoBehaviour {

	public GameObject[] Platforms;
	private float dx, dz;
	/// <summary>
	/// nextPlatform holds a platform number in RegularLevelsPlatformFinding but an index into the
	/// candidate array in FreeLevelPlatformFinding.
	/// </summary>
	public static int activePlatform, nextPlatform;
	public int nextPlatformAI;
	private Transform CPInActivePlatform, CPInNextPlatform, SPInActivePlatform;
	public GameObject StartPoint;
	private GameObject gameController;
	public Image ImageNavigation;

	void Start () {

		activePlatform = 0;
		gameController = GameObject.Find ("GAMECONTROLLER");
	}

	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.transform.root.CompareTag("Player"))
		{
			int levelNum = gameController.GetComponent<GameControllerScript> ().GetLevelNum ();
			if (levelNum == 0) {
				FreeLevelPlatformFinding ();
			} else {
				RegularLevelsPlatformFinding ();
			}
		}
	}

	private void RegularLevelsPlatformFinding()
	{
		//Detecting Active Platform and Next Platform
		SPInActivePlatform = Platforms[activePlatform].transform.Find("ConnectionPoint (0)");
		CPInActivePlatform = Platforms[activePlatform].transform.Find("ConnectionPoint (1)");
		nextPlatform = gameController.GetComponent<GameControllerScript>().GetNextPlatform();
		CPInNextPlatform = Platforms[nextPlatform].transform.Find("ConnectionPoint (0)");

		//Attach platforms to each other
		dx = CPInActivePlatform.position.x - CPInNextPlatform.position.x;
		dz = CPInActivePlatform.position.z - CPInNextPlatform.position.z;
		// The child is snapped first, and moving its platform afterwards carries it off by dx, dz,
		// so it is snapped again after the move.
		CPInNextPlatform.transform.position = CPInActivePlatform.transform.position;

		//Moving Start Point to the next platform
		StartPoint.transform.position = new Vector3 (SPInActivePlatform.transform.position.x + 20, StartPoint.transform.position.y, SPInActivePlatform.transform.position.z);

		//Attaching Next Platform
		Platforms[nextPlatform].transform.position = new Vector3(Platforms[nextPlatform].transform.position.x + dx, Platforms[nextPlatform].transform.position.y, Platforms[nextPlatform].transform.position.z +dz);
		// Puts the entry point back on the exit point after the platform move shifted it.
		CPInNextPlatform.transform.position = CPInActivePlatform.transform.position;

		//Disabling SP in Active Platform
		SPInActivePlatform.GetComponent<BoxCollider>().enabled = false;

		//Updating Platform Numbers
		activePlatform = nextPlatform;

		//Updating Navigation
		ImageNavigation.sprite = gameController.GetComponent<GameControllerScript> ().navSprites [activePlatform];

		gameController.GetComponent<GameControllerScript> ().PlayPoliceRadioSound ();

		//Enabling CP in Next Platform
		CPInNextPlatform.GetComponent<BoxCollider>().enabled = true;

	}

	private void FreeLevelPlatformFinding()
	{
		//Detecting Active Platform
		SPInActivePlatform = Platforms[activePlatform].transform.Find("ConnectionPoint (0)");
		CPInActivePlatform = Platforms[activePlatform].transform.Find("ConnectionPoint (1)");

		//Detecting array size without active platform
		int arraySize = Platforms.Length - 1;
		int[] nextPlatformNumsArray = new int[arraySize];
		int nextPlatformNumsArrayIndex = -1;
		for (int i = 0; i < Platforms.Length; i++) {
			if (i != activePlatform) {
				nextPlatformNumsArrayIndex++;
				nextPlatformNumsArray [nextPlatformNumsArrayIndex] = i;
			}
		}

		//Detecting Next Platform
		nextPlatform = Random.Range (0, nextPlatformNumsArray.Length);
		CPInNextPlatform = Platforms[nextPlatformNumsArray[nextPlatform]].transform.Find("ConnectionPoint (0)");

		//Attach platforms to each other
		dx = CPInActivePlatform.position.x - CPInNextPlatform.position.x;
		dz = CPInActivePlatform.position.z - CPInNextPlatform.position.z;
		CPInNextPlatform.transform.position = CPInActivePlatform.transform.position;

		//Moving Start Point to the next platform
		StartPoint.transform.position = new Vector3 (SPInActivePlatform.transform.position.x + 20, StartPoint.transform.position.y, SPInActivePlatform.transform.position.z);

		//Attaching Next Platform
		Platforms[nextPlatformNumsArray[nextPlatform]].transform.position = new Vector3(Platforms[nextPlatformNumsArray[nextPlatform]].transform.position.x + dx, Platforms[nextPlatformNumsArray[nextPlatform]].transform.position.y, Platforms[nextPlatformNumsArray[nextPlatform]].transform.position.z +dz);
		// Same re-snap as in the regular path, for the same reason.
		CPInNextPlatform.transform.position = CPInActivePlatform.transform.position;

		//Disabling SP in Active Platform
		SPInActivePlatform.GetComponent<BoxCollider>().enabled = false;

		//Updating Platform Numbers
		activePlatform = nextPlatformNumsArray[nextPlatform];

		//Updating Navigation
		ImageNavigation.sprite = gameController.GetComponent<GameControllerScript> ().navSprites [activePlatform];

		gameController.GetComponent<GameControllerScript> ().PlayPoliceRadioSound ();

		//Enabling CP in Next Platform
		CPInNextPlatform.GetComponent<BoxCollider>().enabled = true;
	}
}
