/*
 * Runs two menu scenes from one script, choosing by scene name in Start. In "Scene Main" it
 * freezes the showroom cars and moves the camera between fixed X stops. Each move goes through
 * OnSelectCar, GetSetNextCameraStop and the AnimateCamera coroutine, and the stop index is then
 * mapped to a car number. That car's lock state and stats are shown, and the car is saved as
 * "MainSceneActiveCar". In any other scene it builds the level list instead. Progress is read from
 * PlayerPrefs keys such as "N_unlocked", "N_unlockedLevel", "NightIsOn" and "totalScore".
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainSceneControllerScript : MonoBehaviour
{
	/// <summary>
	/// Car number shown when the scene opens. It is force-unlocked in Start, camera stop 0 maps
	/// back to it, and its stats entry reads "FREE".
	/// </summary>
	private int firstCar = 5;

	public AudioSource audioSourceButtons;
	public AudioSource audioSourceBgMusic;
	public AudioClip[] audioClipButtons;
	public AudioClip[] audioClipBgMusic;

	private string leaderboardID = "YOUR_LEADERBOARD_ID";

	/// <summary>
	/// Car number, not stop index, of the car at the current camera stop. It is used in the
	/// "N_unlocked" and "RoadBlocker2 (N)" names.
	/// </summary>
	private int activeCar;

	//for nexst camera position in "rotatable camera"
	private List<int> nextCameraListCycle = new List<int>()  {116,106,96,84,73,63};
	/// <summary>
	/// X where the current camera move began. AnimateCamera sets it to the target when a move
	/// completes, and Start resets it to the first stop, 116.
	/// </summary>
	public static float cameraStartX = 0;
	private float cameraStartupPosX;
	/// <summary>
	/// Target X of the latest move, as returned by GetSetNextCameraStop.
	/// </summary>
	public static float cameraEndX;

	public GameObject PanelLoading;
	public Toggle ToggleDayNight;
    public Material skyboxNight;
    public Material skyboxDay;

	private int totalCarCount;
	/// <summary>
	/// Stays 1 until CheckLockStatusForLevels sets it to the number of LevelButton-tagged objects.
	/// It only changes in the level-list branch of Start.
	/// </summary>
	private int totalLevelCount = 1;

	public Sprite completedSprite;
	public Sprite notCompletedSprite;
	public Sprite LockedSprite;
	public Sprite StartSprite;

	public Text TextReputation;
	private Button ButtonStart;
	private ScrollRect scrollrect;
	/// <summary>
	/// Highest-numbered unlocked level found by CheckLockStatusForLevels. ScrollToLastLevel centres
	/// the list on it.
	/// </summary>
	private int lastUnlockedLevel = 1;

	/// <summary>
	/// Factor applied to every printed level goal in AdjustMinScores. For example, 0.5 halves each
	/// goal.
	/// </summary>
	public float minScoreMultiplier;

	//Car UI properties compare
	public RectTransform ImagePower;
	public RectTransform ImageSpeed;
	public Text TextUnlockConditions;

	//for camera calculations
	public static int CameraPEnterCount;

	private void Awake() {
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}

	void Start()
	{
		// Set in both branches of Start, so any scene using this script reports MAIN.
		StateManager.sceneState = SceneState.MAIN;
		PlayMenuBgSound();

        if (SceneManager.GetActiveScene().name == "Scene Main")
        {
			StateManager.sceneState = SceneState.MAIN;
			//freeze all cars first
			GameObject[] players = GameObject.FindGameObjectsWithTag("Player");

			// Each Player-tagged car is a static display model. FreezeAll pins its rigidbody, and
			// driving and damage are switched off. A car lacking any of these components throws
			// here.
			foreach (GameObject car in players) 
			{
				Rigidbody rb = car.GetComponent<Rigidbody>();
				rb.constraints = RigidbodyConstraints.FreezeAll;
				car.GetComponent<VehicleControl>().enabled = false;
				car.GetComponent<VehicleDamage>().enabled = false;
			}
			// The selection is reset to firstCar on every load, so the saved car matches camera
			// stop 0 set below.
			PlayerPrefs.SetInt("MainSceneActiveCar", firstCar);
            // Bounds the TEST loops, which treat car numbers as running from 1 to this count.
            totalCarCount = players.Length;
			PlayerPrefs.SetInt(firstCar + "_unlocked", 1);
			activeCar = firstCar;

       		ChangeDayNightInTheScene();

			ButtonStart = GameObject.Find("ButtonStart").GetComponent<Button>();
			// The parameterless overload reads activeCar, so this must follow the assignment above
			// and the ButtonStart lookup.
			CheckLockStatusForCar();
			// Stop index 0 and X 116 belong together; CameraPEnterCount is reset to 0 two lines
			// below to match.
			cameraStartupPosX = nextCameraListCycle[0];
			cameraStartX = cameraStartupPosX;
			CameraPEnterCount = 0;
			ToggleDayNight.gameObject.SetActive(false);
			AdjustCarsPropertiesUI(activeCar);
			Login();

        }else
        {

			// Order matters here. CheckLockStatusForLevels sets totalLevelCount and
			// lastUnlockedLevel, and AdjustMinScores and ScrollToLastLevel read both.
			TextReputation.text = PlayerPrefs.GetInt("totalScore", 0) + " pts";

			CheckLockStatusForLevels();
			AdjustMinScores();
			ScrollToLastLevel();
		}





	}

	/// <summary>
	/// Bar widths step in quarters, from 0.25 to 1, on X only. A car number outside 1–6 leaves the
	/// bars and text as they were.
	/// </summary>
	void AdjustCarsPropertiesUI(int activeCar)
    {//adjust car properties
		switch (activeCar)
		{
			case 1:
				ImagePower.localScale = new Vector2(1f, 1f);
				ImageSpeed.localScale = new Vector2(0.25f, 1f);
				TextUnlockConditions.text = "IN LEVEL 4";
				break;
			case 2:
				ImagePower.localScale = new Vector2(0.75f, 1f);
				ImageSpeed.localScale = new Vector2(0.5f, 1f);
				TextUnlockConditions.text = "IN LEVEL 8";
				break;
			case 3:
				ImagePower.localScale = new Vector2(0.5f, 1f);
				ImageSpeed.localScale = new Vector2(0.75f, 1f);
				TextUnlockConditions.text = "IN LEVEL 11";
				break;
			case 4:
				ImagePower.localScale = new Vector2(0.25f, 1f);
				ImageSpeed.localScale = new Vector2(1f, 1f);
				TextUnlockConditions.text = "IN LEVEL 22";
				break;
			case 5:
				ImagePower.localScale = new Vector2(0.75f, 1f);
				ImageSpeed.localScale = new Vector2(0.25f, 1f);
				TextUnlockConditions.text = "FREE";
				break;
			case 6:
				ImagePower.localScale = new Vector2(0.5f, 1f);
				ImageSpeed.localScale = new Vector2(0.5f, 1f);
				TextUnlockConditions.text = "IN LEVEL 18";
				break;

		}



	}

	/// <summary>
	/// Rescales each level button's printed goal and stores all goals as a comma list under "pts".
	/// For example, "200 pts" with a multiplier of 1.5 becomes 300, and two such levels give
	/// "300,450". The loop covers levels 1 through totalLevelCount − 1.
	/// </summary>
	private void AdjustMinScores()
	{
		string goalStr = string.Empty;
		for (int i = 1; i < totalLevelCount; i++)
		{
			Text textMinScore = GameObject.Find("ButtonLevel (" + i + ")").transform.Find("TextMinScore (" + i + ")").GetComponent<Text>();
			// Only "pts" and surrounding spaces are removed. Any other text left over makes
			// int.Parse throw a FormatException.
			int scoreOriginal = int.Parse(textMinScore.text.Replace("pts", string.Empty).Trim());
			int scoreNew = Mathf.RoundToInt(scoreOriginal * minScoreMultiplier);
			textMinScore.text = scoreNew + " pts";
			goalStr += scoreNew + ",";
		}
		PlayerPrefs.SetString("pts", goalStr.TrimEnd(','));
	}

	public void Login()
	{
		// Login is requested only when no user is signed in.
		if (!GoogleGPGS.Instance().IsUserLoggedIn())
		{
			GoogleGPGS.Instance().Login();
		}
	}

	public void GotoLeaderBoard()
	{
		if (!GoogleGPGS.Instance().IsUserLoggedIn())
		{
			GoogleGPGS.Instance().Login();
		}
		// ShowLeaderboard is called in the same call as the login request, without waiting for the
		// login to finish.
		GoogleGPGS.Instance().ShowLeaderboard(this.leaderboardID);
	}

	private void ScrollToLastLevel()
	{
		scrollrect = GameObject.Find("Scroll").GetComponent<ScrollRect>();
		// Each level gets an equal slice of the scroll range, where 1 is the top.
		float per = 1f / totalLevelCount;
		// Centres the view on the last unlocked level. With 30 levels and level 1 last, per ≈
		// 0.0333, so vertPos = 1 − 0.0333 + 0.0167 ≈ 0.983.
		float vertPos = 1f - lastUnlockedLevel * per + per / 2f;
		scrollrect.verticalNormalizedPosition = vertPos;
	}

	/// <summary>
	/// Flips "NightIsOn" between 0 and 1, then re-applies the lighting from the stored value.
	/// </summary>
	public void SetDayNightDrive()
	{
		int nightStat = PlayerPrefs.GetInt("NightIsOn", 0);//0 is day

		if (nightStat == 1)//set day
		{
			PlayerPrefs.SetInt("NightIsOn", 0);
            nightStat = 0;

        }
		else //set night
		{
			PlayerPrefs.SetInt("NightIsOn", 1);
            nightStat = 1;
        }
        ChangeDayNightInTheScene();
    }

    /// <summary>
    /// Reads the setting back from PlayerPrefs, so callers must store the value before calling.
    /// Night mode enables the Light-tagged lights and headlights, disables both "Sun" lights and
    /// sets the night skybox; day mode reverses each step. A missing named child or Sun object
    /// makes the chained GetComponent call throw.
    /// </summary>
    void ChangeDayNightInTheScene()
    {
        int nightStat = PlayerPrefs.GetInt("NightIsOn", 0);//0 is day

        if (nightStat == 1)//set night
        {
            print("scene night");
            GameObject[] lights = GameObject.FindGameObjectsWithTag("Light");

            //turn on all lights in the scene
            foreach (GameObject light in lights)
            {
                if (light.GetComponent<Light>() != null)
                {

                    light.GetComponent<Light>().enabled = true;
                }
            }

			GameObject[] lightsFront = GameObject.FindGameObjectsWithTag("FrontLight");
			foreach (GameObject light in lightsFront)
			{
			   light.transform.Find("LightL").GetComponent<Light>().enabled = true;
			   light.transform.Find("LightR").GetComponent<Light>().enabled = true;			    
			   light.transform.Find ("PlaneR").gameObject.SetActive (true);
			}

            //turn off Directional lights
            GameObject.Find("Sun (0)").GetComponent<Light>().enabled = false;
            GameObject.Find("Sun (1)").GetComponent<Light>().enabled = false;

            //set skybox
            RenderSettings.skybox = skyboxNight;
            // A camera's own Skybox component overrides RenderSettings.skybox for that camera, so
            // both are set.
            Camera.main.GetComponent<Skybox>().material = skyboxNight;


        }
        else //set day
        {
            print("scene day");
            GameObject[] lights = GameObject.FindGameObjectsWithTag("Light");

            //turn off all lights in the scene
            foreach (GameObject light in lights)
            {
                if (light.GetComponent<Light>() != null)
                {

                    light.GetComponent<Light>().enabled = false;
                }
            }

			GameObject[] lightsFront = GameObject.FindGameObjectsWithTag("FrontLight");
			foreach (GameObject light in lightsFront)
			{
				light.transform.Find("LightL").GetComponent<Light>().enabled = false;
			    light.transform.Find("LightR").GetComponent<Light>().enabled = false;
			    light.transform.Find ("PlaneR").gameObject.SetActive (false);
			}

			//turn on Directional lights
			GameObject.Find("Sun (0)").GetComponent<Light>().enabled = true;
            GameObject.Find("Sun (1)").GetComponent<Light>().enabled = true;

            //set skybox
            RenderSettings.skybox = skyboxDay;
            Camera.main.GetComponent<Skybox>().material = skyboxDay;


        }


    }

	public void GotoRaceScene(int levelNum)
	{
		// Saved under "levelNum" for the race scene to read after the load.
		PlayerPrefs.SetInt("levelNum", levelNum);
		PlayButtonSound(1);     
		PanelLoading.SetActive(true);
		SceneManager.LoadScene("Scene Race");
	}

	public void GotoLevelScene()
	{      
		PlayButtonSound(1);      
		PanelLoading.SetActive(true);
		SceneManager.LoadScene("Scene Level");
	}

    /// <summary>
    /// Moves one stop left or right and then selects the car parked at that stop.
    /// </summary>
    public void OnSelectCar(bool toRight)
	{              
		cameraEndX = GetSetNextCameraStop(toRight);
		// A press mid-move stops the running animation and goes on from where the camera is.
		StopAllCoroutines();
		cameraStartX = Camera.main.transform.position.x;
		StartCoroutine(AnimateCamera(cameraStartX, cameraEndX));

		//set active car
		//car order begins from 0
		switch (CameraPEnterCount)
		{
			case 0:
				{
					PlayerPrefs.SetInt("MainSceneActiveCar", firstCar);
					break;
				}
			case 1:
				{
					PlayerPrefs.SetInt("MainSceneActiveCar", 1);
					break;
				}
			case 2:
				{
					PlayerPrefs.SetInt("MainSceneActiveCar", 2);
					break;
				}
			case 3:
				{
					PlayerPrefs.SetInt("MainSceneActiveCar", 3);
					break;
				}
			case 4:
				{
					PlayerPrefs.SetInt("MainSceneActiveCar", 6);
					break;
				}
			case 5:
				{
					PlayerPrefs.SetInt("MainSceneActiveCar", 4);
					break;
				}
		}
	
		// Reads back the value written by the switch. GetSetNextCameraStop keeps the index within
		// 0–5, so one case always matches.
		activeCar = PlayerPrefs.GetInt("MainSceneActiveCar", firstCar);
		print("active car -from camera: " +activeCar);

        CheckLockStatusForCar(activeCar);
		AdjustCarsPropertiesUI(activeCar);
		PlayerPrefs.SetInt("MainSceneActiveCar", activeCar);
		
	}

	/// <summary>
	/// Steps the stop index with wrap-around. Moving right from 5 gives 6, which wraps to 0 and
	/// returns X 116. Moving left from 0 gives −1, which wraps to 5 and returns X 63.
	/// </summary>
	private int GetSetNextCameraStop(bool toRight)
	{
		if (toRight)
		{
			CameraPEnterCount++;
	
		}
		else
		{
			CameraPEnterCount--;
	
		}
	
		if (CameraPEnterCount >= nextCameraListCycle.Count)
			CameraPEnterCount = 0;
		if (CameraPEnterCount < 0)
			CameraPEnterCount = nextCameraListCycle.Count - 1;

		return nextCameraListCycle[CameraPEnterCount];
	}

	/// <summary>
	/// Moves only X; Y and Z keep their values from when the move started. step is the distance
	/// covered so far and grows by 90 units per second. MoveTowards clamps at end, so the camera
	/// lands exactly on the target; a 10-unit move takes about 0.11 s. If the coroutine is stopped
	/// early, the final line never runs, which is why OnSelectCar reads the live camera position.
	/// </summary>
	IEnumerator AnimateCamera(float fromPos, float toPos)
	{
		Vector3 start = new Vector3(fromPos, Camera.main.transform.position.y, Camera.main.transform.position.z);
		Vector3 end = new Vector3(toPos, Camera.main.transform.position.y, Camera.main.transform.position.z);

		float step = 0f;

		while (step <= Mathf.Abs(toPos - fromPos))
		{
		step += (90f * Time.deltaTime);

			Camera.main.transform.position = Vector3.MoveTowards(start, end, step);
			yield return null;
		}
		cameraStartX = toPos;
	}

	/// <summary>
	/// Index into audioClipButtons. This script passes 0 for an unlocked car, 1 for a scene change
	/// and 2 for a locked car, so the array needs at least three clips.
	/// </summary>
	private void PlayButtonSound(int soundnr)
	{
		audioSourceButtons.loop = false;
		audioSourceButtons.clip = audioClipButtons[soundnr];
		audioSourceButtons.Play();
	}

	private void PlayMenuBgSound()
	{
		audioSourceBgMusic.loop = true;
		//this is for shuffle
		audioSourceBgMusic.clip = audioClipBgMusic[UnityEngine.Random.Range(0, audioClipBgMusic.Length)];

		if (!audioSourceBgMusic.isPlaying)
		{
			audioSourceBgMusic.Play();
		}
	}

	void LateUpdate()
	{
		// Polled every frame. Escape quits from the main scene and returns to the main scene from
		// any other.
		OnBackButtonPressed();
	}

	public void OnBackButtonPressed()
	{
		if (Input.GetKeyUp(KeyCode.Escape))
		{
			if (SceneManager.GetActiveScene().name== "Scene Main")
			{
				Application.Quit();
			}else
			{
				SceneManager.LoadScene("Scene Main");
			}
		
		}
	}

	public void GotoMainScene()
	{
		SceneManager.LoadScene("Scene Main");
	}

	/// <summary>
	/// Same logic as the overload below, but uses the activeCar field. An unlocked car hides its
	/// "RoadBlocker2 (N)" mesh, plays sound 0 and enables a white Start button. A locked car shows
	/// the blocker, plays sound 2 and greys out a disabled button.
	/// </summary>
	public void CheckLockStatusForCar()
	{

		int carUnlocked = PlayerPrefs.GetInt(activeCar + "_unlocked", 0);
		if (carUnlocked == 1)
		{
			GameObject.Find("RoadBlocker2 (" + activeCar + ")").GetComponent<MeshRenderer>().enabled = false;
			PlayButtonSound(0);
			ButtonStart.interactable = true;
			ButtonStart.GetComponent<Image>().sprite = StartSprite;
			ButtonStart.GetComponent<Image>().color = Color.white;

		}
		else
		{
			GameObject.Find("RoadBlocker2 (" + activeCar + ")").GetComponent<MeshRenderer>().enabled = true;
			PlayButtonSound(2);
			ButtonStart.interactable = false;
			ButtonStart.GetComponent<Image>().sprite = LockedSprite;
			ButtonStart.GetComponent<Image>().color = Color.gray;
		}

	}

	public void CheckLockStatusForCar(int actvCar)
	{

		int carUnlocked = PlayerPrefs.GetInt(actvCar + "_unlocked", 0);
		if (carUnlocked == 1)
		{
			GameObject.Find("RoadBlocker2 (" + actvCar + ")").GetComponent<MeshRenderer>().enabled = false;
			PlayButtonSound(0);
			ButtonStart.interactable = true;
			ButtonStart.GetComponent<Image>().sprite = StartSprite;
			ButtonStart.GetComponent<Image>().color = Color.white;

		}
		else
		{
			GameObject.Find("RoadBlocker2 (" + actvCar + ")").GetComponent<MeshRenderer>().enabled = true;
			PlayButtonSound(2);
			ButtonStart.interactable = false;
			ButtonStart.GetComponent<Image>().sprite = LockedSprite;
			ButtonStart.GetComponent<Image>().color = Color.gray;
		}

	}

    /// <summary>
    /// Buttons are found by name, "ButtonLevel (1)" up to the tagged count, so the names must be
    /// numbered without gaps. A level key that was never set reads 0 and stays locked.
    /// lastUnlockedLevel ends as the highest unlocked number, even if lower levels are locked.
    /// </summary>
    void CheckLockStatusForLevels()
    {
        GameObject[] lockableLevels = GameObject.FindGameObjectsWithTag("LevelButton");
       
        totalLevelCount = lockableLevels.Length;

        PlayerPrefs.SetInt("totalLevelCount", totalLevelCount);

        // Level 1 is unlocked on every visit.
        PlayerPrefs.SetInt("1_unlockedLevel", 1);//this for first level only

        for (int i = 0; i < lockableLevels.Length; i++)
        {

             GameObject go = GameObject.Find("ButtonLevel (" + (i + 1) + ")");

            if (PlayerPrefs.GetInt((i + 1) + "_unlockedLevel") == 1)
            {
                go.GetComponent<Button>().interactable = true;
                go.transform.Find("ImageLocked").GetComponent<Image>().sprite = completedSprite;
                go.GetComponent<Button>().GetComponent<Image>().color = Color.white;
                go.transform.Find("TextLevel").GetComponent<Text>().color = Color.yellow;
                lastUnlockedLevel = i + 1;
            }
            else
            {
                go.GetComponent<Button>().interactable = false;
                go.GetComponent<Button>().GetComponent<Image>().color = Color.gray;
                go.transform.Find("TextLevel").GetComponent<Text>().color = Color.gray;
            }
        }

        // Level 31's button is made non-interactable after the loop, whatever its unlock flag.
        GameObject lastLevel = GameObject.Find("ButtonLevel (31)");
        lastLevel.GetComponent<Button>().interactable = false;
        PlayerPrefs.SetInt("lastUnlockedLevel", lastUnlockedLevel);

        // Free drive and the day/night toggle stay locked unless their flag is 1; a missing key
        // counts as 0.
        if (PlayerPrefs.GetInt("unlockedFreeDrive", 0) == 1)
        {
            GameObject go = GameObject.Find("ButtonFreeDrive");
            go.GetComponent<Button>().interactable = true;
            go.transform.Find("ImageLocked").GetComponent<Image>().sprite = notCompletedSprite;
            go.transform.Find("Text").GetComponent<Text>().color = Color.yellow;
            go.transform.Find("Image").GetComponent<Image>().color = Color.white;
        }
        else
        {
            GameObject go = GameObject.Find("ButtonFreeDrive");
            go.GetComponent<Button>().interactable = false;
            go.transform.Find("Text").GetComponent<Text>().color = Color.gray;
            go.transform.Find("Image").GetComponent<Image>().color = Color.gray;
        }

        if (PlayerPrefs.GetInt("unlockedDayNightToggle", 0) == 1)
        {
            GameObject toggleDayNight = GameObject.Find("ToggleDayNight");
            toggleDayNight.GetComponent<Toggle>().interactable = true;
            toggleDayNight.transform.Find("TextToggle").GetComponent<Text>().color = Color.yellow;
            toggleDayNight.transform.Find("BG").GetComponent<Image>().color = Color.yellow;
        }
        else
        {
            GameObject toggleDayNight = GameObject.Find("ToggleDayNight");
            toggleDayNight.GetComponent<Toggle>().interactable = false;
            toggleDayNight.transform.Find("TextToggle").GetComponent<Text>().color = Color.gray;
            toggleDayNight.transform.Find("BG").GetComponent<Image>().color = Color.gray;
        }
    }

    //TEST CODES
    public void TEST_LockAllCarButFirst()
	{
		print("TEST_LockAllCarButFirst");
		// totalCarCount is set only in the "Scene Main" branch of Start. In any other scene it is
		// 0, and the loop does nothing.
		for (int i = 1; i <= totalCarCount; i++)
		{

			PlayerPrefs.SetInt(i + "_unlocked", 0);
				print(i + "_unlocked, 0");
		}
		PlayerPrefs.SetInt("MainSceneActiveCar", firstCar);
		PlayerPrefs.SetInt(firstCar + "_unlocked", 1);

	}

	public void TEST_UNLOCKAllCars()
	{
		print("TEST_UNLOCKAllCars");
		for (int i = 1; i <= totalCarCount; i++)
		{
			PlayerPrefs.SetInt(i + "_unlocked", 1);
				print(i + "_unlocked, 1");
		}

	}

	/// <summary>
	/// Besides the levels, this clears free drive, the toggle, score, night mode and the hand brake
	/// flag, then re-unlocks level 1.
	/// </summary>
	public void TEST_LockAllLevelsButFirst()
	{
		print("TEST_LockAllLevelsButFirst");
		GameObject[] lockableLevels = GameObject.FindGameObjectsWithTag("LevelButton");
		for (int i = 0; i < lockableLevels.Length; i++)
		{

			PlayerPrefs.SetInt(i + 1 + "_unlockedLevel", 0);

		}
		PlayerPrefs.SetInt("1_unlockedLevel", 1);
		PlayerPrefs.SetInt("unlockedFreeDrive", 0);
		PlayerPrefs.SetInt("unlockedDayNightToggle", 0);
		PlayerPrefs.SetInt("totalScore", 0);
		PlayerPrefs.SetInt("NightIsOn", 0);
		PlayerPrefs.SetInt("unlockedHandBrake", 0);

	  
	}

	public void TEST_UNLOCKAllLevels()
	{
		print("TEST_UNLOCKAllLevels");
		GameObject[] lockableLevels = GameObject.FindGameObjectsWithTag("LevelButton");
		for (int i = 0; i < lockableLevels.Length; i++)
		{


			PlayerPrefs.SetInt(i + 1 + "_unlockedLevel", 1);
			print(i + 1 + "_unlockedLevel");
		}
		PlayerPrefs.SetInt("unlockedFreeDrive", 1);
		PlayerPrefs.SetInt("unlockedDayNightToggle", 1);
		// Unlocking everything still resets the score to 0 and switches night mode off.
		PlayerPrefs.SetInt("totalScore", 0);
		PlayerPrefs.SetInt("NightIsOn", 0);
		PlayerPrefs.SetInt("unlockedHandBrake", 1);
	}

}
