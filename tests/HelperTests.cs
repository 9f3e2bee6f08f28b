/*
 * Checks the helper classes on their own. The Timer, the Bezier math and its gizmo lines, layout
 * scaling and device checks, vehicle damage, level values, free hurdles, the weapon turntable and
 * the HUD camera's lookups are each covered. Add opens an empty TestScene and attaches one
 * component to a new GameObject, so each helper runs without the game scenes. Bezier and gizmo
 * results are checked against values worked out by hand from fixed control points.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

public class HelperTests
{
	/// <summary>
	/// Samples isBackKeyPressed every Update and keeps it latched, so a press that lasts one frame
	/// is still seen after it.
	/// </summary>
	class BackKey : MonoBehaviour
	{
		public bool pressed;
		void Update() { pressed |= new Utils().isBackKeyPressed(); }
	}

	static T Add<T>() where T : Component, new()
	{
		Play.Open("TestScene");
		return new GameObject(typeof(T).Name).AddComponent<T>();
	}

	[Fact]
	public void H1_TimerCountsPausesTogglesAndStops()
	{
		// The flow below runs for 1 s, then is paused twice around 1 s each, then runs 1 s more.
		// That gives 2 s of elapsed time, because paused seconds do not count.
		Timer timer = Add<Timer>();
		timer.SetTimeDuration(1);
		timer.StartTimer();
		Engine.Run(1);
		// The test expects the first Toggle to return true and the next to return false.
		Assert.True(timer.Toggle() && !timer.Toggle());
		timer.pause();
		Engine.Run(1);
		timer.resume();
		timer.pause();
		Engine.Run(1);
		timer.resume();
		Engine.Run(1);
		Assert.Equal(2, timer.GetElapsedTime());
		timer.Increment(1);
		// Increment(1) lowers GetElapsedTime from 2 to 1, and Decrement(1) puts it back to 2.
		Assert.Equal(1, timer.GetElapsedTime());
		timer.Decrement(1);
		Assert.Equal(2f, timer.GetElapsedSeconds(), 3);
		timer.Stop();
		Assert.False(timer.isStarted || timer.Toggle());
	}

	[Fact]
	public void H2_BeziersGiveTheirPointsTangentsAndGizmos()
	{
		Vector3 st = new Vector3(0, 0, 0), en = new Vector3(4, 0, 0), c1 = new Vector3(0, 4, 0), c2 = new Vector3(4, 4, 0);
		// For a quadratic curve at t = 0.5 the weights are 0.25, 0.5 and 0.25. With control (2,4)
		// that gives 0.5·(2,4) + 0.25·(4,0) = (2,2).
		Assert.Equal(new Vector3(2, 2, 0), QuadBez.Interp(st, en, c1 + new Vector3(2, 0, 0), 0.5f));
		// At t = 0 the quadratic velocity is 2·(c1 − st) = (0,8).
		Assert.Equal(new Vector3(0, 8, 0), QuadBez.Velocity(st, en, c1, 0));
		// The cubic weights at t = 0.5 are 1/8, 3/8, 3/8 and 1/8, which give (0,1.5) + (1.5,1.5) +
		// (0.5,0) = (2,3).
		Assert.Equal(new Vector3(2, 3, 0), CubicBez.Interp(st, en, c1, c2, 0.5f));
		// At t = 1 the cubic velocity is 3·(en − c2) = (0,−12).
		Assert.Equal(new Vector3(0, -12, 0), CubicBez.Velocity(st, en, c1, c2, 1));
		Gizmos.lines.Clear();
		CubicBez.GizmoDraw(st, en, c1, c2, 1);
		QuadBez.GizmoDraw(st, en, c1, 0);
		Assert.Equal(46, Gizmos.lines.Count);
		Assert.Equal((Color.red, c2, en), Gizmos.lines[1]);
		// The velocity line starts at en and ends at en plus the velocity, which is (4,0) +
		// (0,−12).
		Assert.Equal((Color.blue, en, new Vector3(4, -12, 0)), Gizmos.lines[22]);
		Assert.Equal((Color.red, c1, en), Gizmos.lines[24]);
	}

	[Fact]
	public void H3_UtilsScaleTheLayoutAndReadTheDevice()
	{
		Assert.Equal(480, Utils.getX(480));
		Assert.Equal(new Vector3(3, 1, 0), Utils.getVector3(new Vector3(3, 1, 0)));
		Screen.width = 1920;
		// getX scales by Screen.width / 960: at 1920 wide, 480 becomes 960 and x = 3 becomes 6.
		Assert.True(Utils.getX(480) == 960 && Utils.getVector3(new Vector3(3, 1, 0)).x == 6);
		Screen.width = 960;
		BackKey key = Add<BackKey>();
		Engine.Frame(Engine.frameLength);
		Assert.False(key.pressed);
		Engine.Key(KeyCode.Escape);
		Assert.True(key.pressed && Utils.isInternetConnected());
		Application.internetReachability = NetworkReachability.NotReachable;
		Assert.False(Utils.isInternetConnected());
		// Reachability is static engine state, so it is set back to a reachable value for later
		// tests.
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
	}

	[Fact]
	public void H4_DamageCountsOnTheFifthHitOnly()
	{
		Vehicle vehicle = Add<Vehicle>();
		// Only the fifth call reports true. The sixth goes back to false.
		Assert.Equal(new[] { false, false, false, false, true, false }, new[] { vehicle.DoDamage(), vehicle.DoDamage(), vehicle.DoDamage(), vehicle.DoDamage(), vehicle.DoDamage(), vehicle.DoDamage() });
	}

	[Fact]
	public void H5_LevelValuesAndFreeHurdles()
	{
		MissionLevels mission = new MissionLevels();
		// With no level values set, GetLevelValue returns -1.
		Assert.Equal(-1, mission.GetLevelValue(0));
		mission.levelValues = new[] { 4, 5 };
		Assert.Equal(5, mission.GetLevelValue(1));
		Hurdle hurdle = Add<Hurdle>();
		hurdle.tag = 3;
		hurdle.isFreeValue = true;
		Engine.Frame(Engine.frameLength);
		// A free hurdle negates its tag on its first frame, so 3 becomes -3.
		Assert.Equal(-3, hurdle.tag);
	}

	[Fact]
	public void H6_WeaponsTurnAndTheHudCameraFindsItsParts()
	{
		Play.Open("WeaponSelectionScene");
		float y = Play.Find("Rifle").transform.eulerAngles.y;
		Engine.Run(0.25f);
		// The turntable turns the shown weapon 4 degrees about y over 0.25 s of run time.
		Assert.Equal(y + 4, Play.Find("Rifle").transform.eulerAngles.y);
		Play.Open("Game", 1);
		HudCameraScript hud = Play.Find("Hud Camera").GetComponent<HudCameraScript>();
		// The three HUD fields are private, so reflection reads them to check they were found at
		// start.
		FieldInfo[] found = { typeof(HudCameraScript).GetField("cam", BindingFlags.NonPublic | BindingFlags.Instance), typeof(HudCameraScript).GetField("brakeNormalSprite", BindingFlags.NonPublic | BindingFlags.Instance), typeof(HudCameraScript).GetField("brakePressedSprite", BindingFlags.NonPublic | BindingFlags.Instance) };
		Assert.True(hud.PlaneModel == Play.Aircraft && found[0].GetValue(hud) != null && found[1].GetValue(hud) != null && found[2].GetValue(hud) != null);
	}
}
