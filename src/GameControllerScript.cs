/*
 * Runs one timed driving level: Start reads the chosen level from PlayerPrefs, SetLevelsDefaults
 * fills in its duration, checkpoint rule, day or night, platform cycle and target score, and then
 * the car is spawned and a 3-second countdown begins. When the countdown ends it starts
 * _TimerTick, which drains levelDuration until OnMissionEnd adds the HUD counters into totalScore.
 * AnimateSuccessRate then fills the result bar, grants unlocks through SetUnlockItems, decides
 * whether the Next button stays, and triggers the leaderboard and ad calls. PlayerPrefs is the
 * shared store throughout, holding the level choice, per-level targets, unlock flags, best score,
 * car health and the night flag.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;
using UnityEngine.Advertisements;

	public class GameControllerScript : MonoBehaviour
	{	
		/// <summary>
		/// Seconds left in the level as counted by _TimerTick; UpdateGameDuration adds to it, so a
		/// positive value extends the run and a negative one shortens it.
		/// </summary>
		private float levelDuration;
		/// <summary>
		/// Read only by EnableDisableCheckpoints: true switches on the checkpoint of every platform
		/// in the cycle, false switches off those at even positions.
		/// </summary>
		private bool IsCheckPointExistInLevel;
		private bool IsNight = false;
		private bool IsUnlockExistAfterLevel = false;
		/// <summary>
		/// The three preset values that the level table picks from for checkpointPlusTime.
		/// </summary>
		private const float checkpointPulsTimeSmall = 5;
		private const float checkpointPulsTimeMed = 10f;
		private const float checkpointPulsTimeBig = 15;

		//User Interface's Text Properties...
		public Text TextTimer;
		public Text StartupTimer;
		public Text TextLevelName;
		public Text TextMinScore;
		public Text TextMinScoreResult;

		//PRIVATE INSTANCE MEMBERS...
		private int levelNum = 1;
		/// <summary>
		/// checkpointPlusTime keeps 2 only if the saved level number matches no case in
		/// SetLevelsDefaults; every listed level overwrites it.
		/// </summary>
		private float currentHealth, checkpointPlusTime = 2f;
		private GameObject InstantiatePoint;
		/// <summary>
		/// Platform numbers visited in a loop; each entry is also the name of a scene object that
		/// holds a checkpoint, and SetLevelsDefaults replaces the list per level.
		/// </summary>
		private List<int> nextPlatformsListCircle = new List<int>{2, 0};
		// Transform of the possible cars...
		public Transform[] Cars;
		// Transform of the car..
		private Transform PlayerCar;
		// Camera...
		public GameObject carCamera;

		//Day-Night Properties
		public Material skyboxNight, skyboxDay;
		public Color nightFog, dayFog;

		//Navigator's Images
		public Sprite[] navSprites;

		//AUDIO Properties
		//Backround Music ...
		public AudioSource audioSourceBgMusic;
		public AudioClip[] audioClipIngameMusic;
		//Police Radio/Seseme Sounds...
		public AudioSource audioSourcePoliceRadio;
		public AudioClip[] audioClipPoliceRadio;
		//Car Pass Sounds...
		public AudioSource audioSourceCarPass;
		public AudioClip[] audioClipCarPass;
		//StartupBeep Sounds...
		public AudioSource audioSourceStartupBeep;
		public AudioClip[] audioClipStartupBeep;
		//Counters Effect
		public AudioSource audioSourceCounters;
		public AudioClip[] audioClipCounters;
		//Result Effect
		public AudioSource audioSourceEffect;
		public AudioClip[] audioClipEffect;
		//Gift Sounds...
		public AudioSource audioSourceGift;
		public AudioClip[] audioClipGift;
		public GameObject ImageGift;

		//total score of player...
		private int totalScore;
		/// <summary>
		/// Target score; the 1000 default stays only when the saved level matches no case, since
		/// level 0 uses 10 and the others parse it from "pts".
		/// </summary>
		private int minScoreToSuccess = 1000;
		/// <summary>
		/// Selects the reward in SetUnlockItems, and is read only when IsUnlockExistAfterLevel is
		/// true.
		/// </summary>
		private int unlockItemNum = 1; 
		public Text TextJumpCounter, TextHitCounter, TextDriftCounter, TextTotalDrive, TextTotalCounter;
		public Text TextMessage;
		public GameObject PanelResults, ImageNewRecord;
		public RectTransform ImageSuccessRate;
		public Text TextRatePercent;
		public GameObject PanelLoading;
		public GameObject PanelWrongway;
		public GameObject PanelCheckpointTime;
		public GameObject PanelTutorial;
		public Button HandBrake;
		//VehicleDamage properties...
		private float maxHealth = 1000;
		public Text TextCheckpointTime;
		//For Play Services
		private int CPEnterCount = -1;
		private string leaderBoardID = "YOUR_LEADERBOARD_ID";

		//For Unity Ads Service...
		private bool unityAdsTestMode = false;

		//Result counters...
		private int jump, drift, hit, distance, damage;
		/// <summary>
		/// Set in OnMissionEnd and read later by AnimateSuccessRate to pick the leaderboard path.
		/// </summary>
		private bool newRecord;

		/// <summary>
		/// Level 1 opens the tutorial instead of counting down, so closing it is what starts the
		/// same 3-second countdown the other levels get in Start.
		/// </summary>
		public void HidePanelTutorial()
		{
			PanelTutorial.SetActive (false);
			StartCoroutine(StartupTimerTick(3));
		}

		private bool vehicleWrongWay = false;
		/// <summary>
		/// Keeps the panel and the flag in step, so GetWrongWayValue reports whatever is on screen.
		/// </summary>
		public void ShowHideWrongWay(bool show)
		{
			PanelWrongway.SetActive (show);
			vehicleWrongWay = show;
		}

		public void ShowCheckpointTime(bool show)
		{
			PanelCheckpointTime.SetActive (show);
		}

		public bool GetWrongWayValue()
		{
			return vehicleWrongWay;
		}

		/// <summary>
		/// Steps through nextPlatformsListCircle and wraps at the end; with {2, 0} successive calls
		/// return 2, 0, 2, 0 and so on.
		/// </summary>
		public int GetNextPlatform()
		{
			CPEnterCount++;
			if (CPEnterCount >= nextPlatformsListCircle.Count) {
				CPEnterCount = 0;
			}

			return nextPlatformsListCircle [CPEnterCount];
		}

		public float GetCheckpointPlusTime()
		{
			return checkpointPlusTime;
		}

		/// <summary>
		/// Fills per-level settings from the saved "levelNum". "pts" is a comma-separated list of
		/// targets in which level N reads entry N-1, so every level from 1 to 30 needs that entry
		/// to exist and parse as an integer, or the index or Int32.Parse throws.
		/// </summary>
		public void SetLevelsDefaults()
		{
			int SecilmisLevel = PlayerPrefs.GetInt ("levelNum", 1);
			string[] atanScores = PlayerPrefs.GetString ("pts").Split (',');

			// Only levels 0 to 30 are listed; any other number leaves the field defaults and the
			// previous platform list in place.
			switch (SecilmisLevel) 
			{
			// Level 0 runs 15 * 60 = 900 seconds and has a fixed target of 10 instead of a "pts"
			// entry.
			case 0://FREE DRIVE MODE :)
				levelNum = SecilmisLevel;
				levelDuration = 15 * 60;
				IsCheckPointExistInLevel = true;
				checkpointPlusTime = checkpointPulsTimeMed;
				IsNight = false;
				nextPlatformsListCircle = new List<int>{4, 0, 1, 2, 3};
				minScoreToSuccess = 10;
				IsUnlockExistAfterLevel = false;
				break;
			case 1:
				levelNum = SecilmisLevel;
				levelDuration = 20;
				IsCheckPointExistInLevel = true;
				checkpointPlusTime = checkpointPulsTimeMed;
				IsNight = false;
				nextPlatformsListCircle = new List<int>{4, 0};
				// Example: level 1 with "pts" holding "300,500" takes atanScores[0], so the target
				// becomes 300.
				minScoreToSuccess = Int32.Parse (atanScores [0]);
				IsUnlockExistAfterLevel = false;
				break;
			case 2: 
				levelNum = SecilmisLevel;
				levelDuration = 20;
				IsCheckPointExistInLevel = true;
				checkpointPlusTime = checkpointPulsTimeMed;
				IsNight = true;
				nextPlatformsListCircle = new List<int>{4, 0};
				minScoreToSuccess = Int32.Parse (atanScores [1]);
				IsUnlockExistAfterLevel = false;
				break;
			case 3: 
				levelNum = SecilmisLevel;
				levelDuration = 25;
				IsCheckPointExistInLevel = true;
				checkpointPlusTime = checkpointPulsTimeMed;
				IsNight = false;
				nextPlatformsListCircle = new List<int>{2, 0};
				minScoreToSuccess = Int32.Parse (atanScores [2]);
				IsUnlockExistAfterLevel = false;	
				break;
			case 4: 
				levelNum = SecilmisLevel;
				levelDuration = 25;
				IsCheckPointExistInLevel = true;
				checkpointPlusTime = checkpointPulsTimeMed;
				IsNight = false;
				nextPlatformsListCircle = new List<int>{2, 0, 1};
				minScoreToSuccess = Int32.Parse (atanScores [3]);
				// Levels with IsUnlockExistAfterLevel also set unlockItemNum, which SetUnlockItems
				// maps to a concrete reward.
				IsUnlockExistAfterLevel = true;
				unlockItemNum = 0;
				break;
			case 5: 
				levelNum = SecilmisLevel;
				levelDuration = 25;
				IsCheckPointExistInLevel = false;
				// Unlike the other levels, level 5 uses a literal 12 seconds rather than one of
				// the three preset constants.
				checkpointPlusTime = 12f;
				IsNight = true;
				nextPlatformsListCircle = new List<int>{2, 1, 3};
				minScoreToSuccess = Int32.Parse (atanScores [4]);
				IsUnlockExistAfterLevel = false;
				break;
			case 6: 
				levelNum = SecilmisLevel;
				levelDuration = 25;
				IsCheckPointExistInLevel = false;
				checkpointPlusTime = checkpointPulsTimeMed;
				IsNight = true;
				nextPlatformsListCircle = new List<int>{2, 1, 3};
				minScoreToSuccess = Int32.Parse (atanScores [5]);
				IsUnlockExistAfterLevel = false;
				break;
			case 7: 
				levelNum = SecilmisLevel;
				levelDuration = 30;
				IsCheckPointExistInLevel = false;
				checkpointPlusTime = checkpointPulsTimeMed;
				IsNight = false;
				nextPlatformsListCircle = new List<int>{2, 1, 3, 0};
				minScoreToSuccess = Int32.Parse (atanScores [6]);
				IsUnlockExistAfterLevel = false;
				break;
			case 8: 
				levelNum = SecilmisLevel;
				levelDuration = 30;
				IsCheckPointExistInLevel = true;
				checkpointPlusTime = checkpointPulsTimeMed;
				IsNight = false;
				nextPlatformsListCircle = new List<int>{2, 1, 3, 2, 1};
				minScoreToSuccess = Int32.Parse (atanScores [7]);
				IsUnlockExistAfterLevel = true;
				unlockItemNum = 1;
				break;
			case 9: 
				levelNum = SecilmisLevel;
				levelDuration = 35;
				IsCheckPointExistInLevel = false;
				checkpointPlusTime = checkpointPulsTimeSmall;
				IsNight = true;
				nextPlatformsListCircle = new List<int>{1, 2, 1, 0};
				minScoreToSuccess = Int32.Parse (atanScores [8]);
				IsUnlockExistAfterLevel = false;
				break;
			case 10: 
				levelNum = SecilmisLevel;
				levelDuration = 35;
				IsCheckPointExistInLevel = true;
				checkpointPlusTime = checkpointPulsTimeMed;
				IsNight = false;
				nextPlatformsListCircle = new List<int>{1, 2, 0, 3};
				minScoreToSuccess = Int32.Parse (atanScores [9]);
				IsUnlockExistAfterLevel = false;
				break;
			case 11: 
				levelNum = SecilmisLevel;
				levelDuration = 35;
				IsCheckPointExistInLevel = false;
				checkpointPlusTime = checkpointPulsTimeMed;
				IsNight = false;
				nextPlatformsListCircle = new List<int>{1, 0, 2, 1, 3};
				minScoreToSuccess = Int32.Parse (atanScores [10]);
				IsUnlockExistAfterLevel = true;
				unlockItemNum = 2;
				break;
			case 12: 
				levelNum = SecilmisLevel;
				levelDuration = 35;
				IsCheckPointExistInLevel = false;
				checkpointPlusTime = checkpointPulsTimeMed;
				IsNight = false;
				nextPlatformsListCircle = new List<int>{2, 1, 3, 4, 0};
				minScoreToSuccess = Int32.Parse (atanScores [11]);
				IsUnlockExistAfterLevel = false;
				break;
			case 13: 
				levelNum = SecilmisLevel;
				levelDuration = 35;
				IsCheckPointExistInLevel = false;
				checkpointPlusTime = checkpointPulsTimeSmall;
				IsNight = true;
				nextPlatformsListCircle = new List<int>{1, 2, 3, 4};
				minScoreToSuccess = Int32.Parse (atanScores [12]);
				IsUnlockExistAfterLevel = false;
				break;
			case 14: 
				levelNum = SecilmisLevel;
				levelDuration = 35;
				IsCheckPointExistInLevel = true;
				checkpointPlusTime = checkpointPulsTimeMed;
				IsNight = true;
				nextPlatformsListCircle = new List<int>{1, 2, 0, 1, 3};
				minScoreToSuccess = Int32.Parse (atanScores [13]);
				IsUnlockExistAfterLevel = true;
				unlockItemNum = 3;
				break;
			case 15: 
				levelNum = SecilmisLevel;
				levelDuration = 40;
				IsCheckPointExistInLevel = false;
				checkpointPlusTime = checkpointPulsTimeSmall;
				IsNight = false;
				nextPlatformsListCircle = new List<int>{2, 0, 3, 4, 1};
				minScoreToSuccess = Int32.Parse (atanScores [14]);
				IsUnlockExistAfterLevel = false;
				break;
			case 16: 
				levelNum = SecilmisLevel;
				levelDuration = 40;
				IsCheckPointExistInLevel = true;
				checkpointPlusTime = checkpointPulsTimeBig;
				IsNight = true;
				nextPlatformsListCircle = new List<int>{4, 1, 0, 2, 1, 3};
				minScoreToSuccess = Int32.Parse (atanScores [15]);
				IsUnlockExistAfterLevel = false;
				break;
			case 17: 
				levelNum = SecilmisLevel;
				levelDuration = 45;
				IsCheckPointExistInLevel = false;
				checkpointPlusTime = checkpointPulsTimeMed;
				IsNight = false;
				nextPlatformsListCircle = new List<int>{1, 2, 3, 4, 0, 1, 3};
				minScoreToSuccess = Int32.Parse (atanScores [16]);
				IsUnlockExistAfterLevel = false;
				break;
			case 18: 
				levelNum = SecilmisLevel;
				levelDuration = 40;
				IsCheckPointExistInLevel = false;
				checkpointPlusTime = checkpointPulsTimeBig;
				IsNight = true;
				nextPlatformsListCircle = new List<int>{1, 2, 4, 0, 1, 3, 2};
				minScoreToSuccess = Int32.Parse (atanScores [17]);
				IsUnlockExistAfterLevel = true;
				unlockItemNum = 4;
				break;
			case 19: 
				levelNum = SecilmisLevel;
				levelDuration = 45;
				IsCheckPointExistInLevel = true;
				checkpointPlusTime = checkpointPulsTimeSmall;
				IsNight = false;
				nextPlatformsListCircle = new List<int>{2, 1, 0, 2, 3, 1, 2, 1};
				minScoreToSuccess = Int32.Parse (atanScores [18]);
				IsUnlockExistAfterLevel = false;
				break;
			case 20: 
				levelNum = SecilmisLevel;
				levelDuration = 45;
				IsCheckPointExistInLevel = false;
				checkpointPlusTime = checkpointPulsTimeSmall;
				IsNight = false;
				nextPlatformsListCircle = new List<int>{4, 2, 3, 1, 2, 3, 0};
				minScoreToSuccess = Int32.Parse (atanScores [19]);
				IsUnlockExistAfterLevel = true;
				unlockItemNum = 7;
				break;
			case 21: 
				levelNum = SecilmisLevel;
				levelDuration = 45;
				IsCheckPointExistInLevel = true;
				checkpointPlusTime = checkpointPulsTimeSmall;
				IsNight = false;
				nextPlatformsListCircle = new List<int>{1, 2, 3, 1, 2, 1, 0};
				minScoreToSuccess = Int32.Parse (atanScores [20]);
				IsUnlockExistAfterLevel = false;
				break;
			case 22: 
				levelNum = SecilmisLevel;
				levelDuration = 45;
				IsCheckPointExistInLevel = true;
				checkpointPlusTime = checkpointPulsTimeSmall;
				IsNight = true;
				nextPlatformsListCircle = new List<int>{1, 3, 0, 1, 0, 1, 0};
				minScoreToSuccess = Int32.Parse (atanScores [21]);
				IsUnlockExistAfterLevel = true;
				unlockItemNum = 5;
				break;
			case 23: 
				levelNum = SecilmisLevel;
				levelDuration = 50;
				IsCheckPointExistInLevel = false;
				checkpointPlusTime = checkpointPulsTimeSmall;
				IsNight = false;
				nextPlatformsListCircle = new List<int>{3, 1, 3, 1, 2, 1, 0};
				minScoreToSuccess = Int32.Parse (atanScores [22]);
				IsUnlockExistAfterLevel = false;
				break;
			case 24: 
				levelNum = SecilmisLevel;
				levelDuration = 50;
				IsCheckPointExistInLevel = true;
				checkpointPlusTime = checkpointPulsTimeSmall;
				IsNight = true;
				nextPlatformsListCircle = new List<int>{4, 2, 0, 1, 0, 3, 0};
				minScoreToSuccess = Int32.Parse (atanScores [23]);
				IsUnlockExistAfterLevel = false;
				break;
			case 25: 
				levelNum = SecilmisLevel;
				levelDuration = 50;
				IsCheckPointExistInLevel = false;
				checkpointPlusTime = checkpointPulsTimeSmall;
				IsNight = false;
				nextPlatformsListCircle = new List<int>{1, 4, 0, 1, 2, 1, 0};
				minScoreToSuccess = Int32.Parse (atanScores [24]);
				IsUnlockExistAfterLevel = false;
				break;
			case 26: 
				levelNum = SecilmisLevel;
				levelDuration = 50;
				IsCheckPointExistInLevel = false;
				checkpointPlusTime = checkpointPulsTimeSmall;
				IsNight = true;
				nextPlatformsListCircle = new List<int>{1, 4, 3, 1, 2, 1, 0};
				IsUnlockExistAfterLevel = false;
				minScoreToSuccess = Int32.Parse (atanScores [25]);
				break;
			case 27: 
				levelNum = SecilmisLevel;
				levelDuration = 50;
				IsCheckPointExistInLevel = false;
				checkpointPlusTime = checkpointPulsTimeSmall;
				IsNight = false;
				nextPlatformsListCircle = new List<int>{1, 2, 1, 0, 2, 1, 0};
				minScoreToSuccess = Int32.Parse (atanScores [26]);
				IsUnlockExistAfterLevel = false;
				break;
			case 28: 
				levelNum = SecilmisLevel;
				levelDuration = 50;
				IsCheckPointExistInLevel = false;
				checkpointPlusTime = checkpointPulsTimeMed;
				IsNight = false;
				nextPlatformsListCircle = new List<int>{4, 2, 3, 1, 2, 3, 0};
				minScoreToSuccess = Int32.Parse (atanScores [27]);
				IsUnlockExistAfterLevel = true;
				unlockItemNum = 6;
				break;
			case 29: 
				levelNum = SecilmisLevel;
				levelDuration = 50;
				IsCheckPointExistInLevel = true;
				checkpointPlusTime = checkpointPulsTimeMed;
				IsNight = false;
				nextPlatformsListCircle = new List<int>{4, 1, 3, 1, 2, 4, 0};
				minScoreToSuccess = Int32.Parse (atanScores [28]);
				IsUnlockExistAfterLevel = false;
				break;
			case 30: 
				levelNum = SecilmisLevel;
				levelDuration = 50;
				IsCheckPointExistInLevel = true;
				checkpointPlusTime = checkpointPulsTimeMed;
				IsNight = true;
				nextPlatformsListCircle = new List<int>{1, 2, 3, 1, 2, 1, 0};
				minScoreToSuccess = Int32.Parse (atanScores [29]);
				IsUnlockExistAfterLevel = false;
				break;   
			}

			// Must come after the switch, because it walks the platform list that the chosen case
			// has just assigned.
			EnableDisableCheckpoints ();

			// Once the toggle is unlocked, the player's saved "NightIsOn" replaces the level's own
			// IsNight. Start writes IsNight back to that key, so the choice carries over to the
			// next load.
			if(PlayerPrefs.GetInt("unlockedDayNightToggle", 0) == 1)
			{
				int dayOrNight = PlayerPrefs.GetInt ("NightIsOn", 0);
				if (dayOrNight == 0) {
					IsNight = false;
				} else {
					IsNight = true;
				}
			}
		}

		/// <summary>
		/// _TimerTick passes negative values here to count down; any caller can pass positive
		/// values to add time.
		/// </summary>
		public void UpdateGameDuration(float val)
		{
			levelDuration += val;
		}

		public int GetLevelNum()
		{
			return levelNum;
		}

		public float GetCurrentLevelDuration()
		{
			return levelDuration;
		}

		/// <summary>
		/// Runs before Start, so the screen-sleep setting is in place before any level setup.
		/// </summary>
		void Awake()
		{
			//Prevent the device from dimming or locking as this game awalys requires accelerometer updates...	
			Screen.sleepTimeout = SleepTimeout.NeverSleep;
		}

		//For Scene Initializations...
		void Start()
		{
			// Order matters here: SetLevelsDefaults must fill levelNum, IsNight and the targets
			// before the spawn, lighting and label steps below read them.
			StateManager.sceneState = SceneState.INGAME;

			PanelResults.SetActive (false);

			currentHealth = maxHealth;

			SetLevelsDefaults ();

			//YOUR ROTATE POINTS SYSTEM VERY IMPORTANT !!! :)
			int instantiatePointNum = UnityEngine.Random.Range (0, 2);
			// The saved car number is 1-based, so the default of 5 selects Cars[4]; both Find
			// calls fetch the same spawn point, one for position and one for rotation.
			PlayerCar = Instantiate (Cars [PlayerPrefs.GetInt ("MainSceneActiveCar", 5) - 1], GameObject.Find ("InstantiatePoint (" + instantiatePointNum + ")").transform.position, GameObject.Find ("InstantiatePoint (" + instantiatePointNum + ")").transform.rotation);

			PlayerCar.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;

			PlayerCar.GetComponent<VehicleControl> ().enabled = true;

			PlayerCar.GetComponent<VehicleDamage> ().enabled = true;

			PlayerCar.GetComponent<VehicleControl>().activeControl = true;

			carCamera.GetComponent<VehicleCamera>().target = PlayerCar;

			if (PlayerCar.name.Contains("PoliceCar"))
			{
				PlayerCar.GetComponent<PoliceLights>().activeLight = true;
			}

			// ChangeDayNightInTheScene reads the key rather than the field, so this write is what
			// makes the scene match IsNight.
			if (IsNight)
			{
				PlayerPrefs.SetInt ("NightIsOn", 1);
			} else {
				PlayerPrefs.SetInt ("NightIsOn", 0);
			}

			ChangeDayNightInTheScene ();

			if (PlayerPrefs.GetInt("unlockedHandBrake", 0) == 1) {
				HandBrake.gameObject.SetActive (true);
			}

			PlayInGameBgSound ();

			TextLevelName.GetComponent<Text>().text = "LEVEL " + levelNum;
			TextMinScore.GetComponent<Text>().text = "Target " + minScoreToSuccess + " pts";

			// Level 1 waits for HidePanelTutorial; every other level starts the countdown straight
			// away.
			if (levelNum == 1) 
			{
				//First time load the Level...
				PanelTutorial.SetActive(true);
			} else {
				StartCoroutine(StartupTimerTick(3));
			}

			// The countdown's first pass already ran inside StartCoroutine and set PAUSED, so the
			// game stays paused until StartupTimerTick switches to PLAYING.
			StateManager.gameState = GameState.PAUSED;

			//For Unity Ads...
			if (Advertisement.isSupported) 
			{
				Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID", unityAdsTestMode);
			}
		}

		/// <summary>
		/// Each platform number is looked up by object name and its "Checkpoint Zone/CheckPoint
		/// (0)" child is toggled. With checkpoints off, only even positions are touched: for {2, 1,
		/// 3} platforms 2 and 3 are switched off and platform 1 keeps its scene state.
		/// GameObject.Find returns only active objects, so a platform object has to be active for
		/// the lookup to succeed.
		/// </summary>
		private void EnableDisableCheckpoints()
		{
			for (int i = 0; i < nextPlatformsListCircle.Count; i++) {
				if (IsCheckPointExistInLevel) {
					GameObject.Find (nextPlatformsListCircle [i].ToString ()).transform.Find ("Checkpoint Zone").Find ("CheckPoint (0)").gameObject.SetActive (IsCheckPointExistInLevel);
				} else {
					if (i % 2 == 0) {
						GameObject.Find (nextPlatformsListCircle [i].ToString ()).transform.Find ("Checkpoint Zone").Find ("CheckPoint (0)").gameObject.SetActive (IsCheckPointExistInLevel);
					}
				}
			}
		}

		/// <summary>
		/// Polls every frame because the back key is read with Input.GetKeyUp.
		/// </summary>
		void Update()
		{
			//Back Button Pressed
			OnBackButtonPressed ();
		}

		//AUDIO Sounds...
		private void PlayInGameBgSound()
		{
			// Loops a random track from audioClipIngameMusic; Play is called only if the source is
			// not already playing.
			audioSourceBgMusic.loop = true;
			audioSourceBgMusic.clip = audioClipIngameMusic [UnityEngine.Random.Range (0, audioClipIngameMusic.Length)];
			if (!audioSourceBgMusic.isPlaying) {
				audioSourceBgMusic.Play ();
			}
		}

		private void StopInGameBgSound()
		{
			if (audioSourceBgMusic.isPlaying) {
				audioSourceBgMusic.Stop ();
			}
		}

		public void PlayPoliceRadioSound()
		{
			audioSourcePoliceRadio.loop = false;
			// Picks a random clip, but a new request while one is playing does not restart
			// playback.
			audioSourcePoliceRadio.clip = audioClipPoliceRadio [UnityEngine.Random.Range (0, audioClipPoliceRadio.Length)];
			if (!audioSourcePoliceRadio.isPlaying) {
				audioSourcePoliceRadio.Play ();
			}
		}

		public void PlayCarPassSound()
		{
			audioSourceCarPass.loop = false;
			audioSourceCarPass.clip = audioClipCarPass [UnityEngine.Random.Range (0, audioClipCarPass.Length)];
			// Calls Play with no isPlaying check, so each call starts the chosen clip from the
			// beginning.
			audioSourceCarPass.Play ();
		}

		/// <summary>
		/// clipNum indexes audioClipCounters directly; AnimateSuccessRate passes 0 on every visible
		/// frame of the bar.
		/// </summary>
		public void PlayCountersSound(int clipNum)
		{
			audioSourceCounters.loop = false;
			audioSourceCounters.clip = audioClipCounters [clipNum];
			if (!audioSourceCounters.isPlaying) {
				audioSourceCounters.Play ();
			}
		}

		public void PlayBeepSound()
		{
			audioSourceStartupBeep.loop = false;
			audioSourceStartupBeep.clip = audioClipStartupBeep [UnityEngine.Random.Range (0, audioClipStartupBeep.Length)];
			if (!audioSourceStartupBeep.isPlaying) {
				audioSourceStartupBeep.Play ();
			}
		}

		/// <summary>
		/// soundnr indexes audioClipEffect; OnMissionEnd uses index 1 for a new record.
		/// </summary>
		private void PlayEffectSound(int soundnr)
		{
			audioSourceEffect.loop = false;
			audioSourceEffect.clip = audioClipEffect [soundnr];
			audioSourceEffect.Play ();
		}

		private void PlayGiftSound()
		{
			audioSourceGift.loop = false;
			audioSourceGift.clip = audioClipGift [0];
			audioSourceGift.Play ();
		}

		/// <summary>
		/// Switches the scene's lights, sun, skybox and fog to match "NightIsOn", which Start has
		/// just written. Objects tagged "Light" with no Light component are skipped. Every
		/// "FrontLight" object needs "LightL", "LightR" and "PlaneR" children, and the scene needs
		/// "Sun (0)" and "Sun (1)".
		/// </summary>
		private void ChangeDayNightInTheScene()
		{
			//Scene must be night...
			int nightStat = PlayerPrefs.GetInt("NightIsOn", 1);
			if (nightStat == 1)
			{
				GameObject[] lights = GameObject.FindGameObjectsWithTag("Light");
				foreach (GameObject nightLight in lights) 
				{
					if (nightLight.GetComponent<Light> () != null)
					{
						nightLight.GetComponent<Light> ().enabled = true;
					}
				}

				GameObject[] lightsFront = GameObject.FindGameObjectsWithTag("FrontLight");

				foreach (GameObject frontLight in lightsFront) 
				{

					frontLight.transform.Find ("LightL").GetComponent<Light> ().enabled = true;
					frontLight.transform.Find ("LightR").GetComponent<Light> ().enabled = true;

					frontLight.transform.Find ("PlaneR").gameObject.SetActive (true);
				}

				GameObject.Find ("Sun (0)").GetComponent<Light> ().enabled = false;
				GameObject.Find ("Sun (1)").GetComponent<Light> ().enabled = false;
				
				RenderSettings.skybox = skyboxNight;
				Camera.main.GetComponent<Skybox> ().material = skyboxNight;

				// Fog is switched on in both branches, and only its colour changes.
				dayFog = new Color (012f / 255, 020f / 255, 0.647f);
				RenderSettings.fogColor = new Color (012f / 255, 020f / 255, 0.647f);
				RenderSettings.fog = true;

			} else {

				//Scene must be day...
				GameObject[] lights = GameObject.FindGameObjectsWithTag("Light");
				foreach (GameObject nightLight in lights) 
				{
					if (nightLight.GetComponent<Light> () != null)
					{
						nightLight.GetComponent<Light> ().enabled = false;
					}
				}

				GameObject[] lightsFront = GameObject.FindGameObjectsWithTag("FrontLight");

				foreach (GameObject frontLight in lightsFront) 
				{
					frontLight.transform.Find ("LightL").GetComponent<Light> ().enabled = false;
					frontLight.transform.Find ("LightR").GetComponent<Light> ().enabled = false;

					frontLight.transform.Find ("PlaneR").gameObject.SetActive (false);
				}

				// In day mode both suns are on; night mode turns both off.
				GameObject.Find ("Sun (0)").GetComponent<Light> ().enabled = true;
				GameObject.Find ("Sun (1)").GetComponent<Light> ().enabled = true;

				RenderSettings.skybox = skyboxDay;
				Camera.main.GetComponent<Skybox> ().material = skyboxDay;

				nightFog = new Color (066f / 255, 165f / 255, 210f / 255);
				RenderSettings.fogColor = new Color (066f / 255, 165f / 255, 210f / 255);
				RenderSettings.fog = true;
			}
		}

		//SAVE and GET currentHealth of player vehicle...
		public void SetHealthOfPlayerCar(GameObject carPrefab, float val)
		{
			PlayerPrefs.SetFloat ("health_" + carPrefab.name, val);
		}

		/// <summary>
		/// Subtracts from the controller's maxHealth and not from the stored value. Example:
		/// maxHealth 1000 and val 50 store 950 under that car's key, and later calls keep
		/// subtracting from 950.
		/// </summary>
		public void UpdateHealthOfPlayerCar(GameObject carPrefab, float val)
		{
			maxHealth -= val;
			PlayerPrefs.SetFloat ("health_" + carPrefab.name, maxHealth);
		}

		/// <summary>
		/// Falls back to the current maxHealth when this car has no saved value.
		/// </summary>
		public float GetHealthOfPlayerCar(GameObject carPrefab)
		{
			return PlayerPrefs.GetFloat ("health_" + carPrefab.name, maxHealth);
		}

		//TIMER METHOD...
		//This timer is "Scene" dependent so you shouldn't save it as PlayPrefs non-Scene variables...
		//Good practies to use memberVariables...
		IEnumerator _TimerTick()
		{
			float duration = GetCurrentLevelDuration();
			while(duration > 0)
			{
				UpdateGameDuration (-0.2f * Time.deltaTime * 6f);
				duration = GetCurrentLevelDuration ();
				TextTimer.text = ((int)duration).ToString () + "";
				yield return new WaitForSeconds(Time.deltaTime);

				if(duration <= 0)
				{
					TextTimer.text = "0";
					OnMissionEnd();
					// _TimerTick was started by its string name in StartupTimerTick, which is what
					// lets this string-based StopCoroutine find it.
					StopCoroutine("_TimerTick");
				}
			}
		}

		//TIMER BEFORE START OF LEVEL...
		IEnumerator StartupTimerTick(int duration)
		{
			
			while(duration > 0)
			{
				StateManager.gameState = GameState.PAUSED;
				StartupTimer.text = duration.ToString () + "";
				PlayBeepSound ();
				duration--;
				yield return new WaitForSeconds(1f);

				if(duration <= 0)
				{
					audioSourceStartupBeep.pitch = 0.4f;
					PlayBeepSound ();
					StartupTimer.gameObject.transform.parent.gameObject.SetActive(false);
					StateManager.gameState = GameState.PLAYING;

					// Started by name so that the string-based StopCoroutine calls in _TimerTick
					// and OnMissionEnd can stop it.
					StartCoroutine("_TimerTick");
					StopCoroutine("StartupTimerTick");

					PlayerCar.GetComponent<VehicleControl>().activeControl = true;
				}
			}
		}

		/// <summary>
		/// Freezes play, hides the car, copies the HUD counters into the result panel and parses
		/// them into the score parts. float.Parse follows the current culture, so the HUD texts
		/// must be numeric in that format. totalScore is recomputed from scratch here, which
		/// replaces anything UpdateScore added earlier.
		/// </summary>
		public void OnMissionEnd()
		{
			StopCoroutine ("_TimerTick");
			TextMessage.GetComponent<Text> ().text = string.Empty;
			StateManager.gameState = GameState.PAUSED;

			PlayerCar.GetComponent<VehicleControl> ().activeControl = false;
			PlayerCar.gameObject.SetActive (false);

			StopInGameBgSound ();

			PanelResults.SetActive (true);
			TextMinScoreResult.text = "Target " + minScoreToSuccess;

			TextJumpCounter.text = Camera.main.GetComponent<VehicleCamera>().TextJumpCounter.text;
			TextDriftCounter.text = Camera.main.GetComponent<VehicleCamera>().TextDriftCounter.text;
			TextHitCounter.text = Camera.main.GetComponent<VehicleCamera>().TextHitCounter.text;
			// GameObject.Find with a slash-separated path matches this exact hierarchy under
			// "CANVAS".
			TextTotalDrive.text = GameObject.Find ("CANVAS/ImageTotalDrive/TextTotalDrive").GetComponent<Text> ().text;
			float damageValue = GameObject.Find ("SliderPlayerDamage_PC").GetComponent<Slider> ().value;

			jump = Mathf.RoundToInt (float.Parse (TextJumpCounter.text));
			drift = Mathf.RoundToInt (float.Parse (TextDriftCounter.text));
			hit = Mathf.RoundToInt (float.Parse (TextHitCounter.text));
			distance = Mathf.RoundToInt (float.Parse (TextTotalDrive.text));
			damage = Mathf.RoundToInt (damageValue);
			totalScore = jump + drift + hit + distance + damage;
			// Tiny totals are zeroed. Example: jump 1, drift 1 and nothing else gives 2, which
			// becomes 0.
			if (totalScore < 3) {
				totalScore = 0;
			}

			// IsNewRecord also saves the new best, so this check must run only once per result.
			// The record image is left as the scene has it when a record is set.
			if (!IsNewRecord(totalScore))
			{
				ImageNewRecord.SetActive (false);
				newRecord = false;
			} else {
				newRecord = true;
				PlayEffectSound (1);
			}
				
			// Ratio of score to target: 600 out of a target of 1000 gives 0.6, which
			// AnimateSuccessRate turns into 60 percent.
			float successRate = ((float)totalScore/minScoreToSuccess);
			StartCoroutine(AnimateSuccessRate(successRate));
		}

		IEnumerator AnimateSuccessRate(float successRate)
		{
			// percent rises by 40 * deltaTime per pass, so the bar fills at about 40 percent per
			// second. The loop yields a frame only while percent is 100 or less. Above that, the
			// remaining passes run within the same frame.
			successRate *= 100;
			float percent = 0;
			float jmp = 0, drf = 0, hits = 0, dist = 0;
			while(percent <= successRate)
			{
				if(percent <= successRate)
				{
					percent += 40f * Time.deltaTime;
					// Each pass adds 1/100 of the final counter, and the display updates only
					// while the running value is at or below the final one, so the labels never
					// overshoot.
					jmp += (jump / 100f);
					drf += (drift / 100f);
					hits += (hit / 100f);
					dist += (distance / 100f);
						
					if(percent <= 100)
					{
						ImageSuccessRate.localScale = new Vector3(percent/100f, 1f, 1f);
						TextRatePercent.text = "Completed " + Mathf.CeilToInt(percent) + " %";
						// During the animation this label shows percent * 10 rather than the
						// score, and the real totalScore is written after the loop.
						TextTotalCounter.text = Mathf.CeilToInt(percent * 10) + "";
						PlayCountersSound (0);
						yield return null;
					}
					if(jmp <= jump)
					{
						TextJumpCounter.text = jmp.ToString("F2") + "";
					}
					if(drf <= drift)
					{
						TextDriftCounter.text = drf.ToString("F2") + "";
					}
					if(hits <= hit)
					{
						TextHitCounter.text = hits.ToString("F2") + "";
					}
					if(dist <= distance)
					{
						TextTotalDrive.text = dist.ToString("F2") + "";
					}
				}
			}

			// Exact integer totals replace the animated two-decimal values once the bar finishes.
			TextTotalCounter.text = totalScore + "";
			TextJumpCounter.text = jump + "";
			TextDriftCounter.text = drift + "";
			TextHitCounter.text = hit + "";
			TextTotalDrive.text = distance + "";
			// The percent label stops updating above 100, so a result that beats the target is
			// forced to read 100 here.
			if (totalScore >= minScoreToSuccess)
			{
				TextRatePercent.text = "Completed 100 %";
			}

			// This must run before the Next button check: passing the newest level raises
			// "lastUnlockedLevel" to levelNum + 1, and that keeps Next visible.
			SetUnlockItems ();

			var totalLevelCount = PlayerPrefs.GetInt ("totalLevelCount", 1);
			// Next is hidden when this level is the newest unlocked one or is at or past
			// "totalLevelCount". GameObject.Find sees only active objects, so once the first
			// SetActive(false) has run the second check is skipped.
			if (levelNum >= PlayerPrefs.GetInt ("lastUnlockedLevel", 1)) 
			{
				GameObject.Find ("ButtonNext").SetActive (false);
			}
			else if (levelNum >= totalLevelCount) {
				
				GameObject.Find ("ButtonNext").SetActive (false);
			}

			// A new record logs in, submits the score and opens the leaderboard before the ad; a
			// pass without a record gets only the ad, and a miss without a record gets neither.
			if (newRecord)
			{
				Login ();
				SendScore ();
				GotoLeaderBoard ();
				// Invoke looks up ShowAdvertisement by name after 2 seconds, so renaming that
				// method silently stops the ad.
				Invoke ("ShowAdvertisement", 2f);
				newRecord = false;
			} else if(totalScore >= minScoreToSuccess)
			{
				Invoke ("ShowAdvertisement", 2f);
			}
		}

		//Play Services Invoke Methods --->

		public void Login()
		{
			// Logs in only when GoogleGPGS reports no signed-in user, so repeated calls do not
			// start a second login.
			if (!GoogleGPGS.Instance ().IsUserLoggedIn()) 
			{
				GoogleGPGS.Instance ().Login();
			}
		}

		public void GotoLeaderBoard()
		{
			GoogleGPGS.Instance ().ShowLeaderboard (leaderBoardID);
		}

		private void SendScore()
		{
			GoogleGPGS.Instance ().SubmitScore (leaderBoardID, totalScore);
		}

		//<--- Play Services Invoke Methods

		//Unlock-Lock the cars methods...
		private void SetUnlockItems()
		{
			//Unlock the not unlocked car or mission..
			if (levelNum == PlayerPrefs.GetInt ("lastUnlockedLevel", 1) && totalScore >= minScoreToSuccess) 
			{
				PlayerPrefs.SetInt (levelNum + 1 + "_unlockedLevel", 1);
				PlayerPrefs.SetInt ("lastUnlockedLevel", levelNum + 1);

				//Check the last level and give the unlock as a "Reward"
				if (IsUnlockExistAfterLevel) 
				{
					// Each reward writes a PlayerPrefs flag; the "N_unlocked" keys use the same
					// format as UnlockCar, and "unlockedDayNightToggle" and "unlockedHandBrake"
					// are the flags that SetLevelsDefaults and Start read.
					switch (unlockItemNum) 
					{
					case 0: 
						PlayerPrefs.SetInt ("1_unlocked", 1);
						TextMessage.GetComponent<Text> ().text = "A PICKUP UNLOCKED !"; 
						break;
					case 1: 
						PlayerPrefs.SetInt ("2_unlocked", 1); 
						TextMessage.GetComponent<Text> ().text = "MUSCLE CAR UNLOCKED !"; 
						break;
					case 2: 
						PlayerPrefs.SetInt ("3_unlocked", 1); 
						TextMessage.GetComponent<Text> ().text = "RACING CAR UNLOCKED !"; 
						break;
					case 3: 
						PlayerPrefs.SetInt ("unlockedFreeDrive", 1); 
						TextMessage.GetComponent<Text> ().text = "FREE DRIVE MODE UNLOCKED !"; 
						break;
					case 4: 
						PlayerPrefs.SetInt ("6_unlocked", 1); 
						TextMessage.GetComponent<Text> ().text = "SAHIN UNLOCKED !"; 
						break;	
					case 5: 
						PlayerPrefs.SetInt ("4_unlocked", 1); 
						TextMessage.GetComponent<Text> ().text = "SPORTSCAR UNLOCKED !"; 
						break;	
					case 6: 
						PlayerPrefs.SetInt ("unlockedDayNightToggle", 1); 
						TextMessage.GetComponent<Text> ().text = "DAY / NIGHT UNLOCKED !"; 
						break;
					case 7: 
						PlayerPrefs.SetInt ("unlockedHandBrake", 1); 
						TextMessage.GetComponent<Text> ().text = "HANDBRAKE UNLOCKED !"; 
						break;
					}

					PlayGiftSound ();
					ImageGift.SetActive (true);
				} 
				else 
				{
					ImageGift.SetActive (false);  
					TextMessage.GetComponent<Text> ().text = "LEVEL " + (levelNum + 1) + " UNLOCKED !";
				}

			}
		}

		/// <summary>
		/// The parameter hides the field of the same name. The best score lives under "totalScore",
		/// and it is written back unchanged when the new score is not higher, so an equal score is
		/// not a record.
		/// </summary>
		private bool IsNewRecord(int totalScore)
		{
			int storedScore = PlayerPrefs.GetInt ("totalScore", 0);
			if(totalScore > storedScore)
			{
				PlayerPrefs.SetInt ("totalScore", totalScore);
				return true;
			}
			PlayerPrefs.SetInt ("totalScore", storedScore);
			return false;
		}

		/// <summary>
		/// Unity reports the Android back button as KeyCode.Escape, so this covers both. The scene
		/// loads here without showing PanelLoading.
		/// </summary>
		public void OnBackButtonPressed()
		{
			if (Input.GetKeyUp (KeyCode.Escape))
			{
				StateManager.gameState = GameState.PAUSED;
				StateManager.sceneState = SceneState.MAIN;
				SceneManager.LoadScene ("Scene Main");
			}
		}

		/// <summary>
		/// Writes to the same "totalScore" key that IsNewRecord uses as the stored best score.
		/// </summary>
		public void UpdateScore(int val)
		{
			totalScore += val;
			PlayerPrefs.SetInt("totalScore", totalScore);
		}

		public int GetTotalScore()
		{
			return totalScore;
		}

		public void GotoMainScene()
		{
			PanelLoading.SetActive (true);
			SceneManager.LoadScene ("Scene Main");
		}

		/// <summary>
		/// Moves to the next level but never past "lastUnlockedLevel". Example: on level 5 with the
		/// last unlocked level at 5, 6 is clamped back to 5 and the same level reloads. The scene
		/// reads the new number from "levelNum" in SetLevelsDefaults.
		/// </summary>
		public void GotoNextScene()
		{
			levelNum++;
			if(levelNum > PlayerPrefs.GetInt ("lastUnlockedLevel"))
			{
				levelNum = PlayerPrefs.GetInt ("lastUnlockedLevel");
			}

			PlayerPrefs.SetInt ("levelNum", levelNum);
			PanelLoading.SetActive (true);
			//"Scene Race" >>> My Gameplay Scene...
			SceneManager.LoadScene ("Scene Race");
		}

		/// <summary>
		/// Reloads the race scene, and SetLevelsDefaults reads the unchanged "levelNum" again, so
		/// the same level restarts.
		/// </summary>
		public void ReplayScene()
		{
			PanelLoading.SetActive (true);
			SceneManager.LoadScene ("Scene Race");
		}

		//Other optional methods...
		public void UnlockCar(int carID)
		{
			PlayerPrefs.SetInt (carID + "_unlocked", 1);
		}

		/// <summary>
		/// Writes the same "N_unlockedLevel" key that SetUnlockItems writes for the next level.
		/// </summary>
		public void UnlockLevel(int levelNum)
		{
			PlayerPrefs.SetInt (levelNum + "_unlockedLevel", 1);
		}

		public void UnlockFreeDriveLevel()
		{
			PlayerPrefs.SetInt ("unlockedFreeDrive", 1);
		}

		public void UnlockDayNightToggle()
		{
			PlayerPrefs.SetInt ("unlockedDayNightToggle", 1);
		}

		//For Unity Ads >>> 
		private void ShowAdvertisement()
		{
			if (Advertisement.IsReady()) {
				Advertisement.Show();
			}
		}

	}
