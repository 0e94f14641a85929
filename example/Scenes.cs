/*
 * Builds each scene of the game as plain objects when Host loads it, by name. Register pairs five
 * scene names with builder methods. Each builder creates objects through Make and fills the game
 * scripts' public fields directly with labels, blank art, blank sound clips and child objects. The
 * showroom and the level select share MenuController. The race scene also lays out road platforms,
 * an AI traffic car on a node path, trigger zones and obstacles, with positions chosen so they
 * line up with one another.
 */
using System.Collections.Generic;
using StandIn;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's scenes, built in code in place of the engine's scene files: just the objects, names,
/// tags, children, components and fields that the scripts look up or use. Art and sound are blank
/// placeholders.
/// </summary>
public static class Scenes
{
	public static void Register()
	{
		Host.RegisterScene("Scene Boot", Boot);
		Host.RegisterScene("Scene Main", Showroom);
		Host.RegisterScene("Scene Level", Level);
		Host.RegisterScene("Scene Race", Race);
		// The test scene holds a single object with its script.
		Host.RegisterScene("Scene GPGS Test", () => Make("GoogleGPGSTest").AddComponent<GoogleGPGSTest>());
	}

	static void Boot()
	{
		Make("FirstLoading").AddComponent<FirstLoading>();
		Make("GoogleGPGSListener").AddComponent<GoogleGPGSListener>();
	}

	static void Showroom()
	{
		MainSceneControllerScript main = MenuController();
		main.StartSprite = Art<Sprite>("Start");
		main.LockedSprite = Art<Sprite>("Locked");
		main.ImagePower = Make("ImagePower").AddComponent<RectTransform>();
		main.ImageSpeed = Make("ImageSpeed").AddComponent<RectTransform>();
		main.TextUnlockConditions = Label("TextUnlockConditions", "");
		main.ToggleDayNight = Toggle();
		// The camera sits at x = 116, the same x as the first car. The cars stand 10 apart, at x =
		// 116, 106, 96, 86, 76 and 66.
		Camera(116f);

		string[] cars = { "Pickup", "MuscleCar", "RacingCar", "SportsCar", "PoliceCar", "Sahin" };
		for (int i = 0; i < cars.Length; i++) {
			// Only the first car (Pickup) gets head lights here. Each car also gets a RoadBlocker2
			// numbered 1 to 6.
			Car(cars[i], i == 0).transform.position = new Vector3(116f - 10f * i, 0f, 10f);
			Make("RoadBlocker2 (" + (i + 1) + ")").AddComponent<MeshRenderer>();
		}
		Lights();
		GameObject start = Make("ButtonStart");
		start.AddComponent<Button>();
		start.AddComponent<Image>();
		Make("PanelSwipe").AddComponent<Draggable>();
	}

	static void Level()
	{
		MainSceneControllerScript main = MenuController();
		main.completedSprite = Art<Sprite>("Completed");
		main.notCompletedSprite = Art<Sprite>("Not Completed");
		main.TextReputation = Label("TextReputation", "");
		main.minScoreMultiplier = 1.5f;
		Camera(0f);
		Lights();

		// This makes 31 buttons tagged "LevelButton". Each has three children: TextMinScore (n)
		// showing 50·n points (level 3 shows "150 pts"), an ImageLocked, and a TextLevel showing
		// n. The last two share their names across buttons and differ only by parent.
		for (int n = 1; n <= 31; n++) {
			GameObject button = Make("ButtonLevel (" + n + ")");
			button.tag = "LevelButton";
			button.AddComponent<Button>();
			button.AddComponent<Image>();
			Label("TextMinScore (" + n + ")", (50 * n) + " pts", button);
			Make("ImageLocked", button).AddComponent<Image>();
			Label("TextLevel", n.ToString(), button);
		}
		GameObject freeDrive = Make("ButtonFreeDrive");
		freeDrive.AddComponent<Button>();
		Make("ImageLocked", freeDrive).AddComponent<Image>();
		Label("Text", "FREE DRIVE", freeDrive);
		Make("Image", freeDrive).AddComponent<Image>();
		main.ToggleDayNight = Toggle();
		Make("Scroll").AddComponent<ScrollRect>();
	}

	static void Race()
	{
		GameObject controller = Make("GAMECONTROLLER");
		GameControllerScript game = controller.AddComponent<GameControllerScript>();
		GameObject canvas = Make("CANVAS");
		game.TextTimer = Label("TextTimer", "", canvas);
		game.StartupTimer = Label("StartupTimer", "", Make("PanelStartupTimer", canvas));
		game.TextLevelName = Label("TextLevelName", "", canvas);
		game.TextMinScore = Label("TextMinScore", "", canvas);
		// These HUD labels reuse names found under PanelResults and on the camera's counters.
		// TextTotalDrive, TextHitCounter, TextJumpCounter and TextDriftCounter each exist twice,
		// so a lookup by name alone may reach either copy.
		Label("TextTotalDrive", "0", Make("ImageTotalDrive", canvas));
		// The damage slider starts full, at 1.
		Make("SliderPlayerDamage_PC", canvas).AddComponent<Slider>().value = 1f;
		Make("ImageDamage", canvas).AddComponent<Animator>();
		GameObject navigation = Make("ImageNavigation", canvas);
		Image navigationImage = navigation.AddComponent<Image>();

		GameObject results = Make("PanelResults", canvas);
		game.PanelResults = results;
		game.TextMinScoreResult = Label("TextMinScoreResult", "", results);
		game.TextJumpCounter = Label("TextJumpCounter", "0", results);
		game.TextHitCounter = Label("TextHitCounter", "0", results);
		game.TextDriftCounter = Label("TextDriftCounter", "0", results);
		game.TextTotalDrive = Label("TextTotalDrive", "0", results);
		game.TextTotalCounter = Label("TextTotalCounter", "0", results);
		game.TextRatePercent = Label("TextRatePercent", "", results);
		game.TextMessage = Label("TextMessage", "", results);
		// Make's third argument false leaves the gift image, the loading, wrong-way, checkpoint
		// and tutorial panels, and the hand brake inactive at start. A child such as
		// TextCheckpointTime is then inactive in hierarchy too.
		game.ImageNewRecord = Make("ImageNewRecord", results);
		game.ImageSuccessRate = Make("ImageSuccessRate", results).AddComponent<RectTransform>();
		game.ImageGift = Make("ImageGift", results, false);
		Make("ButtonNext", results).AddComponent<Button>();
		game.PanelLoading = Make("PanelLoading", canvas, false);
		game.PanelWrongway = Make("PanelWrongway", canvas, false);
		game.PanelCheckpointTime = Make("PanelCheckpointTime", canvas, false);
		game.TextCheckpointTime = Label("TextCheckpointTime", "", game.PanelCheckpointTime);
		game.PanelTutorial = Make("PanelTutorial", canvas, false);
		game.HandBrake = Make("HandBrake", canvas, false).AddComponent<Button>();

		game.skyboxDay = Art<Material>("Skybox Day");
		game.skyboxNight = Art<Material>("Skybox Night");
		game.navSprites = new Sprite[5];
		for (int i = 0; i < 5; i++) {
			game.navSprites[i] = Art<Sprite>("Navigation " + i);
		}
		// Every source is added to the same GAMECONTROLLER object, which ends with seven
		// AudioSources. Each clip set holds count blank clips named like "Ingame Music 0" and
		// "Ingame Music 1".
		game.audioSourceBgMusic = Sound(controller, out game.audioClipIngameMusic, "Ingame Music", 2, 60f);
		game.audioSourcePoliceRadio = Sound(controller, out game.audioClipPoliceRadio, "Police Radio", 2, 2f);
		game.audioSourceCarPass = Sound(controller, out game.audioClipCarPass, "Car Pass", 2, 1f);
		game.audioSourceStartupBeep = Sound(controller, out game.audioClipStartupBeep, "Beep", 1, 0.3f);
		game.audioSourceCounters = Sound(controller, out game.audioClipCounters, "Counter", 1, 0.1f);
		game.audioSourceEffect = Sound(controller, out game.audioClipEffect, "Effect", 2, 1f);
		game.audioSourceGift = Sound(controller, out game.audioClipGift, "Gift", 1, 1f);

		string[] cars = { "Pickup", "MuscleCar", "RacingCar", "SportsCar", "PoliceCar", "Sahin" };
		game.Cars = new Transform[cars.Length];
		for (int i = 0; i < cars.Length; i++) {
			// Every car except index 4, PoliceCar, gets head lights. This leaves the police car's
			// roof lights as the only Lights among its children, so PoliceLights alternates
			// exactly those two.
			game.Cars[i] = Host.MakePrefab(Car(cars[i], i != 4)).transform;
		}

		GameObject camera = Camera(0f);
		game.carCamera = camera;
		// No target is set here, so VehicleCamera.LateUpdate does nothing until something assigns
		// one.
		VehicleCamera follow = camera.AddComponent<VehicleCamera>();
		follow.TextHitCounter = Label("TextHitCounter", "0", Make("ImageHitCounter", canvas));
		follow.TextJumpCounter = Label("TextJumpCounter", "0", Make("ImageJumpCounter", canvas));
		follow.TextDriftCounter = Label("TextDriftCounter", "0", Make("ImageDriftCounter", canvas));
		foreach (Text counter in new[] { follow.TextHitCounter, follow.TextJumpCounter, follow.TextDriftCounter }) {
			// The Animator goes on each counter's parent image, not on the label.
			counter.transform.parent.gameObject.AddComponent<Animator>();
		}

		// The road runs along x, so the cars start facing that way.
		for (int i = 0; i < 2; i++) {
			Transform spawn = Make("InstantiatePoint (" + i + ")").transform;
			// The two spawn points stand 4 apart, at z = −2 and z = 2, on either side of
			// StartPoint at z = 0. All three are at x = 20.
			spawn.position = new Vector3(20f, 0.5f, i == 0 ? -2f : 2f);
			spawn.localEulerAngles = new Vector3(0f, 90f, 0f);
		}
		GameObject startPoint = Make("StartPoint");
		startPoint.transform.position = new Vector3(20f, 0.5f, 0f);

		// Five straight platforms along x, 200 long; platform 0 lies under the start and the others
		// wait far away until the road attaches them.
		var platforms = new GameObject[5];
		for (int i = 0; i < 5; i++) {
			// The platforms are named "0" to "4" and stand at z = 0, 1000, 2000, 3000 and 4000.
			platforms[i] = Make(i.ToString());
			platforms[i].transform.position = new Vector3(0f, 0f, 1000f * i);
		}
		for (int i = 0; i < 5; i++) {
			GameObject road = Make("Road", platforms[i]);
			road.tag = "Road";
			// A box 200 long, 1 thick and 20 wide, centred at (100, −0.5, 0), spans x 0 to 200 and
			// z −10 to 10. Its top face is at y = 0.
			road.transform.localPosition = new Vector3(100f, -0.5f, 0f);
			road.AddComponent<BoxCollider>().size = new Vector3(200f, 1f, 20f);

			GameObject entry = Make("ConnectionPoint (0)", platforms[i]);
			entry.transform.localPosition = new Vector3(10f, 1f, 0f);
			// The entry trigger at x = 10 spans the full road width. Only platform 0's trigger
			// starts enabled. Every connection point shares the same platforms array, start point
			// and navigation image.
			Trigger(entry, new Vector3(2f, 4f, 20f)).enabled = (i == 0);
			ConnectionPointScript connection = entry.AddComponent<ConnectionPointScript>();
			connection.Platforms = platforms;
			connection.StartPoint = startPoint;
			connection.ImageNavigation = navigationImage;
			// This is the far end of the road, at x = 200. It has no components.
			Make("ConnectionPoint (1)", platforms[i]).transform.localPosition = new Vector3(200f, 1f, 0f);

			GameObject checkpoint = Make("CheckPoint (0)", Make("Checkpoint Zone", platforms[i]));
			checkpoint.transform.localPosition = new Vector3(100f, 1f, 0f);
			Trigger(checkpoint, new Vector3(2f, 4f, 20f));
			checkpoint.AddComponent<CheckpointScript>();

			// TrafficCar finds the path as "AI Zone/Path (0)", so these two names and their
			// nesting must stay matched.
			GameObject path = Make("Path (0)", Make("AI Zone", platforms[i]));
			path.AddComponent<PathScript>().lineColor = Color.yellow;
			for (int n = 0; n < 4; n++) {
				// The nodes lie at x = 30, 80, 130 and 180, along z = 5.
				Make("Node (" + n + ")", path).transform.localPosition = new Vector3(30f + 50f * n, 0.5f, 5f);
			}
		}

		// Platform 0 is at the origin, so its local positions are world positions.
		TrafficCar(platforms[0].transform.Find("AI Zone/Path (0)"));

		GameObject sector = Make("BreakingSector");
		sector.transform.position = new Vector3(120f, 1f, 5f);
		// The trigger covers x 115 to 125 and z 0 to 10. It sits across the traffic path at z = 5,
		// between the nodes at x = 80 and x = 130.
		Trigger(sector, new Vector3(10f, 4f, 10f));
		BreakingSectorScript brakes = sector.AddComponent<BreakingSectorScript>();
		brakes.maxBreakTorque = 100f;
		brakes.minCarSpeed = 20f;

		GameObject propPath = Make("PropPath");
		// A closed loop: the last node stands on the first, since the route wraps to the first leg.
		Vector3[] loop = { new Vector3(40f, 0.5f, -8f), new Vector3(120f, 0.5f, -8f), new Vector3(120f, 0.5f, -16f), new Vector3(40f, 0.5f, -16f), new Vector3(40f, 0.5f, -8f) };
		var nodes = new Transform[loop.Length];
		for (int n = 0; n < nodes.Length; n++) {
			nodes[n] = Make("PropNode (" + n + ")", propPath).transform;
			nodes[n].position = loop[n];
		}
		GameObject prop = Make("PropCar");
		prop.transform.position = nodes[0].position;
		prop.AddComponent<Rigidbody>();
		prop.AddComponent<BoxCollider>().size = new Vector3(2f, 1.5f, 4.5f);
		PropCarsMovementScript propMovement = prop.AddComponent<PropCarsMovementScript>();
		propMovement.nodes = nodes;
		propMovement.maxSpeed = 10f;
		propMovement.carWheels = new[] { Make("Wheel (0)", prop).transform, Make("Wheel (1)", prop).transform };

		// A road block just ahead of the start, to crash into.
		GameObject barrier = Make("Barrier");
		// This is 3 ahead of StartPoint's x = 20. The box is 20 long in z, so it covers the road's
		// full width.
		barrier.transform.position = new Vector3(23f, 1f, 0f);
		barrier.AddComponent<BoxCollider>().size = new Vector3(1f, 2f, 20f);

		// A traffic cone ahead of the traffic car, in reach of its left front sensor only.
		GameObject cone = Make("Cone");
		// This puts it 6 ahead of the traffic car's start at (10, 0.5, 5) and 1 aside, the same
		// offset as frontSensorSideDist.
		cone.transform.position = new Vector3(16f, 0.5f, 4f);
		cone.AddComponent<BoxCollider>();

		Make("SideCrashHitEffect").AddComponent<ParticleSystem>();
		Lights();
	}

	static void TrafficCar(Transform path)
	{
		GameObject car = Make("TrafficCar");
		car.tag = "AI";
		// Node (0) is at world (30, 0.5, 5), so the car starts at (10, 0.5, 5), turned to face +x.
		car.transform.position = path.Find("Node (0)").position - new Vector3(20f, 0f, 0f);
		car.transform.localEulerAngles = new Vector3(0f, 90f, 0f);
		car.AddComponent<Rigidbody>();
		car.AddComponent<BoxCollider>().size = new Vector3(2f, 1.5f, 6f);
		AICarEngineScript engine = car.AddComponent<AICarEngineScript>();
		engine.pathT = path;
		engine.path = path.gameObject;
		engine.maxTorque = 50f;
		engine.topSpeed = 60f;
		engine.frontSensorStartPoint = 3f;
		engine.frontSensorSideDist = 1f;
		WheelCollider[] colliders = new WheelCollider[4];
		Transform[] models = new Transform[4];
		string[] names = { "FL", "FR", "BL", "BR" };
		for (int i = 0; i < 4; i++) {
			// Even i puts the wheel at x = −0.9 and i < 2 puts it at the front (z = 1.4). So FL is
			// (−0.9, 0, 1.4) and BR is (0.9, 0, −1.4). The order of names must match the fields
			// assigned below.
			Vector3 place = new Vector3(i % 2 == 0 ? -0.9f : 0.9f, 0f, i < 2 ? 1.4f : -1.4f);
			GameObject wheel = Make("Wheel" + names[i], car);
			wheel.transform.localPosition = place;
			colliders[i] = wheel.AddComponent<WheelCollider>();
			colliders[i].radius = 0.4f;
			colliders[i].suspensionDistance = 0.3f;
			// The visible model is a separate child placed exactly on its wheel collider.
			models[i] = Make(names[i], car).transform;
			models[i].localPosition = place;
		}
		engine.wheelFL = colliders[0];
		engine.wheelFR = colliders[1];
		engine.wheelBL = colliders[2];
		engine.wheelBR = colliders[3];
		engine.FL = models[0];
		engine.FR = models[1];
		engine.BL = models[2];
		engine.BR = models[3];
		engine.breakingLightL = Make("BrakeLightL", car);
		// The brake lights start off.
		engine.breakingLightL.AddComponent<Light>().enabled = false;
		engine.breakingLightR = Make("BrakeLightR", car);
		engine.breakingLightR.AddComponent<Light>().enabled = false;
	}

	/// <summary>
	/// A player car tagged "Player", with its body mesh, head lights if asked, and roof lights on the
	/// police car.
	/// </summary>
	static GameObject Car(string name, bool frontLight)
	{
		GameObject car = Make(name);
		car.tag = "Player";
		car.AddComponent<Rigidbody>();
		car.AddComponent<BoxCollider>().size = new Vector3(2f, 1.5f, 4.5f);
		car.AddComponent<VehicleControl>();
		VehicleDamage damage = car.AddComponent<VehicleDamage>();
		// An empty array rather than null.
		damage.optionalMeshList = new MeshFilter[0];
		damage.crashSound = car.AddComponent<AudioSource>();
		damage.crashSound.clip = new AudioClip("Crash", 1f);
		// The body's corners and the middle of each side.
		var points = new List<Vector3>();
		for (int i = 0; i < 8; i++) {
			// These are the 8 corners of the 2 × 1.5 × 4.5 collider box. i % 2 picks x, (i / 2) %
			// 2 picks y, and i < 4 picks z. For example, i = 5 gives (1, −0.75, 2.25).
			points.Add(new Vector3(i % 2 == 0 ? -1f : 1f, (i / 2) % 2 == 0 ? -0.75f : 0.75f, i < 4 ? -2.25f : 2.25f));
		}
		for (int i = 0; i < 6; i++) {
			float side = i % 2 == 0 ? -1f : 1f;
			// i / 2 picks the axis (0 = x, 1 = y, 2 = z) and i % 2 picks the side. For example, i
			// = 3 gives (0, 0.75, 0), the middle of the top.
			points.Add(new Vector3(i / 2 == 0 ? side : 0f, i / 2 == 1 ? side * 0.75f : 0f, i / 2 == 2 ? side * 2.25f : 0f));
		}
		// The mesh is on a child named "Body", not on the car itself.
		Make("Body", car).AddComponent<MeshFilter>().sharedMesh.vertices = points.ToArray();
		if (frontLight) {
			GameObject lights = Make("FrontLight", car);
			lights.tag = "FrontLight";
			Make("LightL", lights).AddComponent<Light>();
			Make("LightR", lights).AddComponent<Light>();
			// PlaneR gets no component.
			Make("PlaneR", lights);
		}
		// This matches PoliceCar and any name containing it. The two roof lights are the Lights
		// that PoliceLights flashes. With flashTime 0.25 they alternate every quarter second.
		if (name.Contains("PoliceCar")) {
			car.AddComponent<PoliceLights>();
			Make("RoofLight (0)", car).AddComponent<Light>();
			Make("RoofLight (1)", car).AddComponent<Light>();
		}
		return car;
	}

	static GameObject Camera(float x)
	{
		GameObject camera = Make("Main Camera");
		camera.tag = "MainCamera";
		// Given x, the camera goes to (x, 2, −10).
		camera.transform.position = new Vector3(x, 2f, -10f);
		camera.AddComponent<UnityEngine.Camera>();
		camera.AddComponent<Skybox>();
		return camera;
	}

	static void Lights()
	{
		// The two suns are untagged. Only the three lamps carry the "Light" tag.
		Make("Sun (0)").AddComponent<Light>();
		Make("Sun (1)").AddComponent<Light>();
		for (int i = 0; i < 3; i++) {
			GameObject lamp = Make("Lamp (" + i + ")");
			lamp.tag = "Light";
			lamp.AddComponent<Light>();
		}
	}

	static Toggle Toggle()
	{
		GameObject toggle = Make("ToggleDayNight");
		Label("TextToggle", "DAY / NIGHT", toggle);
		Make("BG", toggle).AddComponent<Image>();
		return toggle.AddComponent<Toggle>();
	}

	/// <summary>
	/// The controller that the showroom and the level select share, with what both use.
	/// </summary>
	static MainSceneControllerScript MenuController()
	{
		MainSceneControllerScript main = Make("MAIN SCENE CONTROLLER").AddComponent<MainSceneControllerScript>();
		// This gives three 0.2-long button clips and two 60-long menu music clips, all on the
		// controller's own object.
		main.audioSourceButtons = Sound(main.gameObject, out main.audioClipButtons, "Button", 3, 0.2f);
		main.audioSourceBgMusic = Sound(main.gameObject, out main.audioClipBgMusic, "Menu Music", 2, 60f);
		main.skyboxDay = Art<Material>("Skybox Day");
		main.skyboxNight = Art<Material>("Skybox Night");
		// The loading panel has no parent and starts inactive.
		main.PanelLoading = Make("PanelLoading", null, false);
		return main;
	}

	static AudioSource Sound(GameObject owner, out AudioClip[] clips, string name, int count, float length)
	{
		// The clips are returned only through the out array and are not assigned to the source.
		// The caller keeps both.
		clips = new AudioClip[count];
		for (int i = 0; i < count; i++) {
			clips[i] = new AudioClip(name + " " + i, length);
		}
		return owner.AddComponent<AudioSource>();
	}

	static BoxCollider Trigger(GameObject go, Vector3 size)
	{
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.isTrigger = true;
		box.size = size;
		return box;
	}

	static T Art<T>(string name) where T : Object, new()
	{
		// A blank asset that carries nothing but its name.
		return new T { name = name };
	}

	static Text Label(string name, string text, GameObject parent = null)
	{
		Text label = Make(name, parent).AddComponent<Text>();
		label.text = text;
		return label;
	}

	static GameObject Make(string name, GameObject parent = null, bool active = true)
	{
		var go = new GameObject(name);
		if (parent != null) {
			go.transform.parent = parent.transform;
			// A child starts at its parent's origin. Callers that need another place set
			// localPosition afterwards.
			go.transform.localPosition = Vector3.zero;
		}
		// Activation is set last, after parenting. A child made with active true under an inactive
		// parent is still inactive in hierarchy.
		go.SetActive(active);
		return go;
	}
}
