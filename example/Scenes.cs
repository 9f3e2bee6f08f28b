/*
 * Builds every scene in code, as scene files would. Register gives Engine one builder per scene
 * name. Each builder creates named and tagged objects, adds colliders and scripts, and fills the
 * scripts' public fields. Engine.Load runs a builder while building is set, so no Awake runs until
 * the whole scene stands. Objects passed through Hidden start inactive, and their scripts wake
 * only when something activates them.
 */
using UnityEngine;

/// <summary>
/// The host's part of each scene: builds the objects that the scene's scripts look up, by the
/// names, tags and fields that they use, as the engine's scene files would.
/// </summary>
public static class Scenes
{
	// AirCraftHandler's mission table: the hurdles of each level, in the order it expects them.
	static readonly int[][] hurdles = { new[] { 0 }, new[] { 1, 1, 1 }, new[] { 2, 2 }, new[] { 1, 1, 1, 1 }, new[] { 2, 2, 2, 2 }, new[] { 1, 2, 2, 2, 2, 1 }, new[] { 1, 2, 3 }, new[] { 1, 1, 3, 3, 2, 2 }, new[] { 3, 3, 3, 3, 3 }, new[] { 3, 3, 2, 1, 1 } };

	public static void Register()
	{
		Engine.Register("MainMenu", MainMenu);
		Engine.Register("WeaponSelectionScene", WeaponSelection);
		Engine.Register("Game", Game);
		Engine.Register("TestScene", () => Make("TestScript", null, 0, 0).AddComponent<TestScript>());
	}

	static GameObject Make(string name, GameObject parent, float x, float y, float z = 0)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		// localPosition is set after the parent, so x, y and z are offsets from it: a Yes button
		// at (-8, -15) under ExitDialog at (0, 0, -2) lands at world (-8, -15, -2).
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	static GameObject Button(string name, GameObject parent, float x, float y, int tagging = 0)
	{
		GameObject go = Make(name, parent, x, y);
		// A 4 by 2 box centred on the object, which a tap ray from a camera can hit; Tagging
		// carries the given number, 0 by default.
		go.AddComponent<BoxCollider>().size = new Vector3(4, 2, 1);
		go.AddComponent<DialogButton>().Tagging = tagging;
		return go;
	}

	static GameObject Trigger(string name, GameObject parent, float x, float y, float z, float size)
	{
		GameObject go = Make(name, parent, x, y, z);
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.isTrigger = true;
		box.size = new Vector3(size, size, size);
		return go;
	}

	static void Text(string name, GameObject parent, float x, float y) { Make(name, parent, x, y).AddComponent<TextMesh>(); }

	static GameObject Sound(string name)
	{
		GameObject go = Make(name, null, 0, 0);
		go.AddComponent<AudioSource>();
		return go;
	}

	static GameObject Hidden(GameObject go)
	{
		// Made inactive while building, so Engine.Load's wake pass skips it and all its children
		// until a script shows it.
		go.SetActive(false);
		return go;
	}

	static Camera Cam(string name, float x, float y, string tag = "Untagged")
	{
		// Every camera stands at z -10, in front of objects at z 0 to -3, because a tap ray starts
		// at the camera's z and a ray that starts inside a box misses it.
		GameObject go = Make(name, null, x, y, -10);
		go.tag = tag;
		return go.AddComponent<Camera>();
	}

	// A vehicle driving its waypoints along +z, 100 apart, with the front marker and four wheels
	// that WRotation turns.
	static GameObject Car(string name, string tag, Vector3 start, int points, float speed, bool moving)
	{
		GameObject car = Make(name, null, start.x, start.y, start.z);
		car.tag = tag;
		car.AddComponent<BoxCollider>().size = new Vector3(2, 2, 4);
		hoMove move = car.AddComponent<hoMove>();
		move.waypoints = new Vector3[points];
		// Waypoint i lies i times 100 ahead of the start: an OverSpeedCar from z -50 with 12
		// points runs to z 1050, short of the police car at 1100.
		for (int i = 0; i < points; i++) move.waypoints[i] = start + new Vector3(0, 0, 100 * i);
		move.speed = speed;
		if (moving) move.StartMove();
		WRotation wheels = car.AddComponent<WRotation>();
		wheels.testcube1 = Make("testcube1", car, 0, 0, 2.5f);
		wheels.wheel = new GameObject[4];
		// Wheel1 to Wheel4 sit at (-1, -1, 1.5), (-1, -1, -1.5), (1, -1, 1.5) and (1, -1, -1.5);
		// the front marker sits 2.5 ahead, past the box's front face at z 2.
		for (int i = 0; i < 4; i++) wheels.wheel[i] = Make("Wheel" + (i + 1), car, i < 2 ? -1 : 1, -1, i % 2 == 0 ? 1.5f : -1.5f);
		return car;
	}

	static void MainMenu()
	{
		Camera cam = Cam("Main Camera", 0, 0, "MainCamera");
		Sound("ButtonSoundObject");
		SceneSwitcher switcher = Make("SceneSwitcher", null, 0, 0).AddComponent<SceneSwitcher>();
		GameObject menu = switcher.mainMenuScene = Make("MainMenu", null, 0, 0);
		Button("PlayButton", menu, 0, 0);
		Button("more", menu, 0, -6);
		Button("RestoreButton", menu, -20, -25);
		Button("RemoveAdsButton", menu, 20, -25);
		MainMenuScript script = menu.AddComponent<MainMenuScript>();
		// The exit dialog and its Yes and No buttons start hidden, 2 units nearer the camera than
		// the menu buttons.
		script.exit = Hidden(Make("ExitDialog", menu, 0, 0, -2));
		script.yesExit = Button("Yes", script.exit, -8, -15);
		script.noExit = Button("No", script.exit, 8, -15);

		GameObject panel = switcher.levelSelectionScene = Hidden(Make("LevelSelectionScene", null, 0, 0));
		Make("Hover", panel, 0, 20);
		Make("LevelLength", Make("LevelLimits", panel, 0, 0), -172, 0);
		GameObject strip = Make("Levels", panel, -100, 5);
		BoxCollider dragArea = strip.AddComponent<BoxCollider>();
		dragArea.center = new Vector3(100, 0, -1);
		// The drag box is centred at world (0, 5, -1), 80 by 8. It covers every level box and sits
		// 1 nearer the camera, so a tap on a level hits the strip first (distance 8.5 against 9.5)
		// and reaches the strip's scripts.
		dragArea.size = new Vector3(80, 8, 1);
		for (int i = 1; i <= 10; i++)
		{
			// Level1 to Level10 land at world x -36 to 36, 8 apart: the strip's -100 plus 56 + 8i.
			GameObject level = Make("Level" + i, strip, 56 + 8 * i, 0);
			level.tag = "Level";
			level.AddComponent<BoxCollider>().size = new Vector3(6, 6, 1);
		}
		LevelSelection selection = strip.AddComponent<LevelSelection>();
		selection.cam = cam;
		selection.BackButton = Button("BackButton", panel, -40, -25);
		selection.FlyButton = Button("FlyButton", panel, 40, -25);
		selection.unlockLevelsButton = Button("UnlockLevels", panel, -20, 25);
		selection.unlockNowButton = Button("UnlockNow", panel, 20, 25);
		Button("LockedDialogOkButton", Make("LockedDialog", panel, 0, 0, -3), 0, -12);
		// The LockSprite is taken out of the scene's objects, so no lookup finds it and nothing
		// wakes it; Instantiate copies it.
		selection.Prefab_LockedBg = Engine.Prefab(new GameObject("LockSprite") { tag = "LockSprite" });
	}

	static void WeaponSelection()
	{
		// The only camera here is tagged HUDCamera, so Camera.main is null in this scene.
		Cam("HUD Camera", 0, 0, "HUDCamera");
		Make("SceneSwitcher", null, 0, 0).AddComponent<SceneSwitcher>();
		string[] names = { "Rifle", "Dragonov", "Hawk", "MK11", "Mini" };
		GameObject[] weapons = new GameObject[5], labels = new GameObject[5], bars = new GameObject[5];
		// Index i names the same weapon in weaponsArray, weaponsLabelButtons and powerBarsArray,
		// and the label's Tagging is i as well.
		for (int i = 0; i < 5; i++)
		{
			weapons[i] = Make(names[i], null, 0, 10);
			weapons[i].AddComponent<WeaponRotation>();
			labels[i] = Button("Label" + names[i], null, -40 + 20 * i, -20, i);
			// The marker has a DialogButton but no collider, so a tap at its spot lands on its
			// label.
			Hidden(Make("Marker" + names[i], labels[i], 0, 0)).AddComponent<DialogButton>();
			bars[i] = Hidden(Make("PowerBar" + names[i], null, 20, 10));
		}
		Text("text_Buy", null, 0, -5);
		Text("text_Cost", null, 0, -8);
		Text("text_total_cash", null, -30, 28);
		Text("text_total_rank", null, 30, 28);
		Button("BackButton", null, -40, 25);
		Make("UnlockAll", null, -20, -12);
		Button("GunPassButton", null, 40, 25).AddComponent<MeshRenderer>();
		Make("Locked", null, 0, 15);
		Button("BuyButton", null, 0, -12);
		Button("RestoreButton", null, 0, 25);
		Button("GunpassBuyButton", null, 20, -12);
		Make("NotEnoughCoinsDialog", null, 0, 0, -2);
		WeaponSelectionScript shop = Make("WeaponSelection", null, 0, 0).AddComponent<WeaponSelectionScript>();
		shop.weaponsArray = weapons;
		shop.weaponsLabelButtons = labels;
		shop.powerBarsArray = bars;
	}

	static void Game()
	{
		// The HUD, the dialogs, their camera and the panel stand below the ground, where no flight reaches.
		Camera hudCamera = Cam("Hud Camera", 1000, -1000);
		Cam("SharedCameraFollow", 0, 20, "MainCamera");
		Cam("InsideCamera", 0, 0).enabled = false;
		Cam("CrashCamera", 0, 0);
		Cam("GameOverCamera", 0, 0);
		// The ground box is 10 thick and centred at y -5, so its top is at y 0 and the aircraft at
		// y 5 starts above it.
		Make("Ground", null, 0, -5).AddComponent<BoxCollider>().size = new Vector3(100000, 10, 100000);
		Make("Timer", null, 0, 0).AddComponent<Timer>();
		GameObject attack = Make("AttackAction", null, 0, 0);
		for (int n = 1; n <= 10; n++)
		{
			// n counts from 1 and level indices from 0: index 2 (n 3) gets x 400, with its
			// gangster and heli-drop points at x 340.
			float x = (n - 1) * 200;
			Make("AAMPosition" + n, null, x, 5, 60);
			Make("GameOverCameraPosition" + n, null, x, 30, -40);
			Make("GangsterPosition" + n, null, x - 60, 10, 80);
			Make("HeliDroppingPosition" + n, null, x - 60, 20, 60);
		}

		GameObject aircraft = Make("Aircraft", null, 0, 5);
		// Tagged Player, so Sensor and ScrollerDragScript find the AirCraftHandler by this tag.
		aircraft.tag = "Player";
		// Kinematic, so BBHelicopterScript does not fly it and BBHeliDamageControl ignores its
		// collisions; Engine's contact pass starts only from non-kinematic bodies, so nothing is
		// checked from it until a script clears the flag.
		aircraft.AddComponent<Rigidbody>().isKinematic = true;
		aircraft.AddComponent<BoxCollider>().size = new Vector3(3, 2, 6);
		aircraft.AddComponent<AudioSource>();
		aircraft.AddComponent<MeshRenderer>();
		BBHelicopterScript heli = aircraft.AddComponent<BBHelicopterScript>();
		aircraft.AddComponent<BBHeliDamageControl>();
		AirCraftHandler handler = aircraft.AddComponent<AirCraftHandler>();
		// The Sensor's trigger is a child of the aircraft, so it counts among the body's colliders
		// and its overlaps with hurdles reach Sensor.OnTriggerEnter.
		Trigger("Sensor", aircraft, 0, 0, 0, 3).AddComponent<Sensor>();
		Make("SpotLight", aircraft, 0, -2).tag = "SpotLight";
		handler.PoliceHanging = Make("PoliceHanging", aircraft, 0, -3);
		handler.PoliceHanging.AddComponent<Animation>();
		handler.sound = Sound("ClickSound");
		handler.RingpassAudioClip = new AudioClip();
		handler.paths = new Transform[10];
		handler.levelsArray = new Transform[10];
		for (int i = 0; i < 10; i++)
		{
			handler.paths[i] = Make("Path" + (i + 1), null, i * 200, 5).transform;
			GameObject level = Hidden(Make("Level" + (i + 1), null, i * 200, 0));
			handler.levelsArray[i] = level.transform;
			GameObject rings = Make("Hurdles", level, 0, 0);
			Make("Objective" + (i + 1), level, 0, 0);
			// After the level's hurdles, one free hurdle of its first value. Level 0 ends at the speeding
			// car's range, so it has no hurdle.
			for (int k = 0; k < (i > 0 ? hurdles[i].Length + 1 : 0); k++)
			{
				// Hurdle k sits at local (30, 5, 50 + 30k) in its level: level index 2, with
				// hurdles {2, 2}, gets three, at z 50, 80 and 110, and the last is the free one.
				Hurdle hurdle = Trigger("Hurdle" + (k + 1), rings, 30, 5, 50 + 30 * k, 4).AddComponent<Hurdle>();
				hurdle.isFreeValue = k == hurdles[i].Length;
				hurdle.tag = hurdles[i][hurdle.isFreeValue ? 0 : k];
			}
			if (i > 0) Trigger("GansterRange", level, -60, 5, 100, 20);
		}
		// The police car blocks the speeding cars' road past the end of their route.
		Car("PoliceCar", "PoliceCar", new Vector3(0, 1, 1100), 2, 20, false);
		for (int g = 1; g <= 3; g++)
		{
			GameObject gangster = Make("Gangster" + g, null, -60 + 4 * g, 1, 90);
			gangster.tag = "Gangster";
			gangster.AddComponent<Animation>();
			hoMove walk = gangster.AddComponent<hoMove>();
			walk.waypoints = new[] { gangster.transform.position, gangster.transform.position + new Vector3(0, 0, 5) };
			walk.speed = 1;
			walk.StartMove();
		}

		// The HUD stands at the HUD camera's point, so a child's local (x, y) maps at 10 pixels a
		// unit from the centre of the 960 by 640 screen: PauseButton at (40, 28) is at screen
		// (880, 600).
		GameObject hud = Make("HUD", null, 1000, -1000);
		Text("Text_Time", Make("Clock", hud, 0, 28), 0, 0);
		Button("FlyButton", hud, 0, 0);
		handler.PauseButton = Button("PauseButton", hud, 40, 28);
		Button("CameraButton", hud, 40, 22);
		Make("JoyStick", hud, -30, -20).AddComponent<JoyStickController>().heliScript = heli;
		Make("Steering", hud, 40, -20);
		GameObject scroller = Make("Scroller", Make("ScrollerBg", hud, -40, -20), 0, 0, -1);
		scroller.AddComponent<BoxCollider>().size = new Vector3(2, 2, 1);
		// ScrollerDragScript keeps the knob within range of ScrollerBg and passes its offset over
		// range as turn and climb: a drag to local (1, -2) gives 0.5 and -1.
		scroller.AddComponent<ScrollerDragScript>();
		Make("RadarCamera", hud, 40, 0);
		handler.MUI_Panel = Make("MUI_Panel", hud, 0, -28);
		Make("Levelobjective", hud, 0, 15);
		GameObject brake = Make("BreakButton", hud, 30, -20);
		brake.AddComponent<SpriteRenderer>();
		hudCamera.gameObject.AddComponent<HudCameraScript>().breakButton = brake;

		GameObject dialogs = Make("Dialogs", null, 1000, -1000);
		Make("transparent", dialogs, 0, 0, 1);
		Text("MissionStatsDisplayMessage", dialogs, 20, 10);
		GameObject pause = Make("GamePauseDialog", dialogs, 0, 0, -1);
		Button("Pause_MenuButton", pause, -10, -5);
		Button("Pause_ResumeButton", pause, 0, -5);
		Button("Pause_RestartButton", pause, 10, -5);
		GameObject over = Make("GameCompleteDialog", dialogs, 0, 0, -1);
		Button("Over_MenuButton", over, -10, -10);
		Button("Over_RestartButton", over, 0, -10);
		Button("Over_NextButton", over, 10, -10);
		Text("Over_Text_Total_Earning", over, 0, 5);
		Text("Over_Text_Coins", over, 0, 2);
		Text("Over_Text_Time", over, 0, -1);
		Text("Text_Caption", over, 0, 8);
		GameObject rating = Make("RatingDialog", dialogs, 0, 0, -2);
		Button("button_likeit", rating, -5, -15);
		Button("button_notnow", rating, 5, -15);

		// The chase, for every level as the scripts check the level themselves: three speeding cars on
		// the aircraft's line, one chosen at random on level 0, six chase cameras and the traffic waves.
		GameObject traffic = Make("TrafficCars", null, 0, 0);
		GameObject[] speeding = new GameObject[3];
		hoMove[] moves = new hoMove[3];
		for (int c = 0; c < 3; c++)
		{
			// Each speeding car starts at (0, 1, -50) and is set moving at 50, but hidden, so its
			// scripts wake only when a script shows it.
			speeding[c] = Hidden(Car("OverSpeedCar" + (c + 1), "OverspeedVehicle", new Vector3(0, 1, -50), 12, 50, true));
			speeding[c].transform.parent = traffic.transform;
			Trigger("OverSpeedRange", speeding[c], 0, 0, 0, 20);
			Hidden(Make("Marker", speeding[c], 0, 5));
			moves[c] = speeding[c].GetComponent<hoMove>();
		}
		Loading loading = Make("Loading", null, 0, 0).AddComponent<Loading>();
		loading.trafficCar = traffic;
		loading.normalCar = speeding;
		loading.loadAnimCam = Hidden(Cam("LoadAnimCamera", 0, 0).gameObject);
		loading.attackPosition = attack;
		GameObject[] cams = new GameObject[6];
		for (int c = 0; c < 6; c++)
		{
			cams[c] = Hidden(Cam("ChaseCamera" + (c + 1), 100, 30).gameObject);
			cams[c].AddComponent<SmoothLookAt>();
		}
		OverSpeedCameSelection director = Make("ChaseCameras", null, 0, 0).AddComponent<OverSpeedCameSelection>();
		director.cam = cams;
		director.car = moves;
		director.hud = hud;
		director.panel = Make("Panel", null, 1000, -1000);
		GameObject[] waves = new GameObject[10];
		// Vehicle1 to Vehicle10 start at x 300 to 390, 10 apart, each with 30 waypoints reaching z
		// 2900.
		for (int w = 0; w < 10; w++) waves[w] = Hidden(Car("Vehicle" + (w + 1), "WaypointVehicle", new Vector3(300 + 10 * w, 1, 0), 30, 30, true));
		Make("Traffic", null, 0, 0).AddComponent<WPointVehicle>().ob = waves;
	}
}
