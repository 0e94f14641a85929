/*
 * Swipes the main menu camera between four car stops. The pointer x at the start and end of a drag
 * decides the direction, GetSetNextCameraStop steps a wrapping static index, and a coroutine
 * slides the camera there. The matching car number, 1 to 4, is stored in PlayerPrefs and passed to
 * MainSceneControllerScript for its lock check. Only the scene "Scene Main" reacts to the end of a
 * drag.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class Draggable : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler {

	private float cameraStartupPosX;
	private GameObject MainSceneController;

	private float startx, endx;
	public static float cameraEndX;
	private bool toRight = true;

	public static int CameraPEnterCount=0;
	/// <summary>
	/// Camera x for each stop; index + 1 is the car number stored below.
	/// </summary>
	private List<int> nextCameraListCycle = new List<int>{ 113, 102, 91, 80 };


	void Start () {

		cameraStartupPosX = nextCameraListCycle [0];
		// The statics outlive the scene, so both go back to the first stop on each visit.
		cameraStartX = cameraStartupPosX;
		CameraPEnterCount = 0;

		MainSceneController = GameObject.Find ("MAIN SCENE CONTROLLER");
		Camera.main.transform.position = new Vector3 (cameraStartX, Camera.main.transform.position.y, Camera.main.transform.position.z);

	}

	public void OnBeginDrag (PointerEventData eventData)
	{
		startx = eventData.position.x;
		cameraStartX = Camera.main.transform.position.x;
	}

	public void OnEndDrag (PointerEventData eventData)
	{
		if (SceneManager.GetActiveScene().name == "Scene Main") {
			endx = eventData.position.x;

			if (endx > startx) {
				toRight = true;
			} else {
				toRight = false;
			}

			cameraEndX = GetSetNextCameraStop (toRight);
			// Ends any slide still running; since cameraStartX was read from the camera at drag
			// start, the new slide begins where the old one stopped.
			StopAllCoroutines ();
			StartCoroutine (AnimateCamera (cameraStartX, cameraEndX));

			switch (CameraPEnterCount) {
			case 0:
				PlayerPrefs.SetInt ("MainSceneActiveCar", 1);
				break;
			case 1:
				PlayerPrefs.SetInt ("MainSceneActiveCar", 2);
				break;
			case 2:
				PlayerPrefs.SetInt ("MainSceneActiveCar", 3);
				break; 
			case 3:
				PlayerPrefs.SetInt ("MainSceneActiveCar", 4);
				break;
			}

			MainSceneController.GetComponent<MainSceneControllerScript>().CheckLockStatusForCar(PlayerPrefs.GetInt("MainSceneActiveCar", 1));

		}
	}

	public void OnDrag (PointerEventData eventData)
	{
	}

	private IEnumerator AnimateCamera(float fromPos, float toPos)
	{
		Vector3 start = new Vector3 (fromPos, Camera.main.transform.position.y, Camera.main.transform.position.z);
		Vector3 end = new Vector3 (toPos, Camera.main.transform.position.y, Camera.main.transform.position.z);
		float step = 0;

		// Moves 100 units per second from the start, and MoveTowards stops at the end; e.g. 113 to
		// 102 takes about 0.11 s.
		while(step <= Mathf.Abs(toPos - fromPos))
		{
			step += 100 * Time.deltaTime;
			Camera.main.transform.position = Vector3.MoveTowards (start, end, step);

			yield return null;
		}
	}

	private int GetSetNextCameraStop(bool toRight)
	{
		if (toRight) {
			// A right swipe lowers the index toward larger x; e.g. from 0 it wraps to 3, which is
			// x 80.
			CameraPEnterCount--;
		}
		else 
		{
			CameraPEnterCount++;
		}

		if (CameraPEnterCount >= nextCameraListCycle.Count) {
			CameraPEnterCount = 0;
		}

		if (CameraPEnterCount < 0) {
			CameraPEnterCount = nextCameraListCycle.Count - 1;
		}

		return nextCameraListCycle[CameraPEnterCount];
	}

	static public float cameraStartX = 0;
}
