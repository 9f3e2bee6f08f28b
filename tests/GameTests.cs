/*
 * Plays whole levels of the gameplay scene and checks the flight, the level clock, hurdle order,
 * completion, failure and the pause menu. Play.Open sets the zero-based level, and the scene names
 * its per-level objects with levelNo + 1. Level 0 uses Path1 and Objective1, and level 6 uses
 * Path7 and Level7. Play.FlyHurdles opens a level, taps Fly and moves the aircraft onto hurdles in
 * turn. Because Open starts from an empty prefs file, any saved value a test needs is set after
 * the last Open it calls.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class GameTests
{
	/// <summary>
	/// Compares the end-of-level caption, which reads "Level Complete" or "Level Failed".
	/// </summary>
	static bool Caption(string text) { return Play.Text("Text_Caption") == text; }

	[Fact]
	public void G1_OpeningPutsTheAircraftOnTheLevelsStart()
	{
		Play.Open("Game", 0);
		Assert.True(Play.Aircraft.transform.position == Play.Find("Path1").transform.position && Play.Active("Objective1"));
		// Before flight the pause button and joystick are hidden, and Fly does not exist yet. It
		// appears during the first seconds, which is why the test runs 3 s before tapping it.
		Assert.True(!Play.Active("PauseButton") && !Play.Active("JoyStick") && Play.Find("FlyButton") == null);
		Engine.Run(3);
		Play.Tap("FlyButton");
		Assert.Equal("4:28", Play.Text("Text_Time"));
	}

	[Fact]
	public void G2_FlyStartsTheFlight()
	{
		Play.Open("Game", 1);
		Play.Tap("FlyButton");
		Engine.Run(2);
		Assert.True(Play.Active("PauseButton") && Play.Active("ScrollerBg") && !Play.Active("Objective2") && !Play.Active("FlyButton"));
		// The clock starts counting at Fly: 2 s after the tap on level 1 it reads 3:58, so level 1
		// begins at 4:00.
		Assert.True(!Play.Aircraft.rigidbody.isKinematic && Play.Logged("AdMob: banner hidden") && Play.Text("Text_Time") == "3:58");
	}

	[Fact]
	public void G3_TheControlTurnsAndClimbsTheHelicopter()
	{
		Play.Open("Game", 1);
		Play.Tap("FlyButton");
		Play.Drag("Scroller", 20, 20);
		BBHelicopterScript heli = Play.Aircraft.GetComponent<BBHelicopterScript>();
		// One drag sets h, bank and v together to 1. The spotlight only shows up once the flight
		// has run.
		Assert.True(heli.h == 1 && heli.bank == 1 && heli.v == 1 && Play.Find("SpotLight") == null);
		Engine.Run(1);
		Assert.True(Play.Aircraft.transform.eulerAngles.y > 40 && heli.altitude > 10 && Play.Active("SpotLight") && !Play.Active("PoliceCar"));
		Play.Find("JoyStick").GetComponent<JoyStickController>().SetMovement(-0.5f);
		// SetMovement feeds the vertical input straight through, so v becomes -0.5.
		Assert.Equal(-0.5f, heli.v);
	}

	[Fact]
	public void G4_HurdlesInOrderCompleteTheLevel()
	{
		Play.FlyHurdles(6, 1, 2);
		// Two of three hurdles start the second audio source but do not complete the level.
		Assert.True(Play.Aircraft.GetComponentsInChildren<AudioSource>()[1].isPlaying && !Play.Logged("Level Completed"));
		PlayerPrefs.SetInt("unlockedlevels", 9);
		Play.Aircraft.transform.position = Play.Find("Level7").transform.FindChild("Hurdles").FindChild("Hurdle3").position;
		Engine.Frame(Engine.frameLength);
		// Completing level 6 when unlockedlevels is already 9 leaves it at 9, so progress is never
		// lowered.
		Assert.True(Play.Logged("Level Completed") && Play.Saved("unlockedlevels=9"));
		Play.FlyHurdles(6, 1, 2, 3);
		// With fresh prefs the same finish saves unlockedlevels=7, which is levelNo + 1, and 45
		// coins.
		Assert.True(Play.Logged("Level Completed") && Play.Saved("totalcoins=45") && Play.Saved("unlockedlevels=7"));
		Engine.Run(8.5f);
		Assert.True(Caption("Level Complete") && Play.Text("Over_Text_Coins") == "45" && Play.Text("Over_Text_Time") != "" && Play.Active("Over_NextButton"));
	}

	[Fact]
	public void G5_AHurdleOutOfOrderFailsTheLevel()
	{
		// Hurdle 2 first breaks level 6's order. After 2.5 s the level fails and the aircraft is
		// back at its start, Path7.
		Play.FlyHurdles(6, 2);
		Engine.Run(2.5f);
		Assert.True(Caption("Level Failed") && !Play.Active("Over_NextButton"));
		Assert.True(Play.Aircraft.transform.position == Play.Find("Path7").transform.position);
		// The required order depends on the level: level 2 completes with hurdles 3, 2, 1.
		Play.FlyHurdles(2, 3, 1);
		Assert.True(Play.Logged("Level Completed"));
	}

	[Fact]
	public void G6_AtZeroTheClockFailsTheLevel()
	{
		Play.Open("Game", 1);
		Play.Tap("FlyButton");
		// Level 1 has 240 s on its clock. At 238 s time is not up, and by 242 s it is.
		Engine.Run(238);
		Assert.False(Play.Logged("Time's Up"));
		Engine.Run(4);
		Assert.True(Play.Logged("Time's Up"));
		Engine.Run(2.5f);
		Assert.True(Caption("Level Failed"));
	}

	[Fact]
	public void G7_ACrashFailsTheLevel()
	{
		Play.Open("Game", 1);
		Play.Tap("FlyButton");
		// A steep downward drag flies into the ground within half a second. The crash camera takes
		// over and the mesh is hidden until the failed summary shows it again.
		Play.Drag("Scroller", 0, -20);
		Engine.Run(0.5f);
		Assert.True(GameConstants.isCrashed && Play.Find("CrashCamera").GetComponent<Camera>().enabled && !Play.Aircraft.GetComponent<MeshRenderer>().enabled);
		Engine.Run(2.5f);
		Assert.True(Caption("Level Failed") && Play.Aircraft.GetComponent<MeshRenderer>().enabled);
	}

	[Fact]
	public void G8_PauseStopsTime()
	{
		Play.Open("Game", 1);
		Play.Tap("FlyButton");
		Play.Tap("PauseButton");
		string clock = Play.Text("Text_Time");
		Engine.Run(3);
		// With timeScale at 0, three seconds of engine time leave the clock text unchanged.
		Assert.True(Time.timeScale == 0 && Play.Active("GamePauseDialog") && Play.Text("Text_Time") == clock);
		Play.Tap("Pause_ResumeButton");
		Assert.True(Time.timeScale == 1 && !Play.Active("GamePauseDialog") && Play.Active("PauseButton"));
	}

	[Fact]
	public void G9_RestartStartsTheLevelAgain()
	{
		Play.Open("Game", 1);
		Play.Tap("FlyButton");
		GameObject flown = Play.Aircraft;
		Play.Tap("PauseButton");
		Play.Tap("Pause_RestartButton");
		// Restart destroys the flown aircraft, so Unity's overloaded bool makes !flown true. A new
		// kinematic aircraft waits for Fly, and timeScale is back to 1.
		Assert.True(!flown && Play.Aircraft.rigidbody.isKinematic && Play.Active("FlyButton") && Time.timeScale == 1);
	}

	[Fact]
	public void G10_NextMovesToTheNextLevel()
	{
		Play.FlyHurdles(1, 1, 2, 3);
		Engine.Run(8.5f);
		Play.Tap("Over_NextButton");
		FieldInfo coins = typeof(AirCraftHandler).GetField("currentCoins", BindingFlags.NonPublic | BindingFlags.Instance);
		Assert.True(GameConstants.levelNo == 2 && Play.Active("Objective3") && Play.Active("FlyButton") && !Play.Active("GameCompleteDialog"));
		// Next advances to level 2, moves the aircraft to Path3 and clears the private coin count,
		// read here by reflection.
		Assert.True(Play.Aircraft.transform.position == Play.Find("Path3").transform.position && (int)coins.GetValue(Play.Aircraft.GetComponent<AirCraftHandler>()) == 0);
	}

	[Fact]
	public void G11_MenuLoadsTheMainMenu()
	{
		Play.Open("Game", 1);
		// Both static values are set away from their defaults so the test can see that the menu
		// button resets them.
		GameConstants.overSpeed = false;
		GameConstants.count = 1;
		Play.Tap("FlyButton");
		Play.Tap("PauseButton");
		Play.Tap("Pause_MenuButton");
		Assert.True(Engine.loadedScene == "MainMenu" && GameConstants.overSpeed && GameConstants.count == 0);
	}

	[Fact]
	public void G12_TheCameraButtonSwitchesTheInsideCamera()
	{
		Play.Open("Game", 1);
		Play.Tap("FlyButton");
		Play.Tap("CameraButton");
		Assert.True(Play.Find("InsideCamera").GetComponent<Camera>().enabled);
		Play.Tap("CameraButton");
		Assert.False(Play.Find("InsideCamera").GetComponent<Camera>().enabled);
	}

	[Fact]
	public void G13_EverySecondFinishedLevelAsksForARating()
	{
		Play.FlyHurdles(1, 1, 2, 3);
		Engine.Run(8.5f);
		Assert.False(Play.Active("RatingDialog"));
		// The first summary shows no rating dialog.
		PlayerPrefs.SetInt("rateus", 1);
		Play.FlyHurdles(1, 1, 2, 3);
		// FlyHurdles reopens the scene from empty prefs, so rateus is set again after it. The
		// dialog appears only when the flag is present at the summary.
		PlayerPrefs.SetInt("rateus", 1);
		Engine.Run(8.5f);
		Play.Tap("button_likeit");
		// Liking it opens the store page and saves rateus=-1.
		Assert.True(Play.Logged("OpenURL https://play.google.com/store/apps/details?id=YOUR_PACKAGE_NAME") && Play.Saved("rateus=-1") && !Play.Active("RatingDialog"));
		Play.FlyHurdles(1, 1, 2, 3);
		PlayerPrefs.SetInt("rateus", 1);
		Engine.Run(8.5f);
		Engine.Key(KeyCode.Escape);
		// Escape on the rating dialog saves rateus=0 and leaves the completion dialog showing.
		Assert.True(!Play.Active("RatingDialog") && Play.Saved("rateus=0") && Play.Active("GameCompleteDialog"));
	}

	[Fact]
	public void G14_ReachingTheRangeCompletesTheLevel()
	{
		Play.Open("Game", 0, "unlockedlevels=5");
		Engine.Run(3);
		Play.Tap("FlyButton");
		// On level 0 the target is the speeding car: hovering 4 units above it for 1.1 s completes
		// the level.
		Play.Aircraft.transform.position = GameObject.FindGameObjectWithTag("OverspeedVehicle").transform.position + new Vector3(0, 4, 0);
		Engine.Run(1.1f);
		Assert.True(Play.Logged("Level Completed") && Play.Active("GameCompleteDialog") && Play.Saved("unlockedlevels=5"));
		Play.Open("Game", 1);
		Play.Tap("FlyButton");
		Play.Aircraft.transform.position = Play.Find("GansterRange").transform.position;
		// On level 1 the target is the gangster range. After 4 s there the police car drives
		// forward and the game-over camera is on, but the dialog waits for the arrest animations.
		Engine.Run(4);
		float policeCar = Play.Find("PoliceCar").transform.position.z;
		Engine.Run(0.5f);
		Assert.True(Play.Find("PoliceCar").transform.position.z > policeCar && Play.Find("GameOverCamera").GetComponent<Camera>().enabled);
		Assert.True(GameObject.FindGameObjectsWithTag("Gangster").All(g => g.animation.IsPlaying("HandsUp")) && !Play.Active("GameCompleteDialog"));
		Assert.True(Play.Find("PoliceHanging").animation.IsPlaying("PoliceJumpAnimation"));
		Engine.Run(4);
		// Four more seconds bring up the dialog with the level's reward of 500 coins.
		Assert.True(Play.Active("GameCompleteDialog") && Play.Text("Over_Text_Coins") == "500");
	}

	[Fact]
	public void G15_FreeRoamStartsOnARandomPath()
	{
		Play.Open("TestScene", 1);
		// The game mode is static, so it is set before loading Game and put back to Mission before
		// the asserts. This keeps a failed assert from leaving FreeRoam on for later tests.
		GameConstants.CurrentGameMode = GameMode.FreeRoam;
		Engine.Load("Game");
		Engine.Run(2.5f);
		GameConstants.CurrentGameMode = GameMode.Mission;
		Assert.True(!Play.Active("Clock") && !Play.Active("FlyButton") && Play.Find("Timer(Clone)").GetComponent<Timer>().GetElapsedTime() == 2);
		// Free roam has no clock or Fly button, and it places the aircraft on one of Path1 to
		// Path10.
		Assert.Contains(Enumerable.Range(1, 10), p => Play.Aircraft.transform.position == Play.Find("Path" + p).transform.position);
	}
}
