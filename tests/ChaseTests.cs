/*
 * Drives the gameplay scene through engine ticks and checks the traffic chase that opens a level.
 * Each test opens "Game" with fresh saved data and uses the single object tagged OverspeedVehicle
 * as the chased car. It advances time in whole seconds and checks its hoMove state, camera targets
 * and which UI objects are active. Later steps depend on earlier ones, so each test's order of
 * runs and taps has to stay as written.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ChaseTests
{
	/// <summary>
	/// Looks the car up by tag every time, so it always returns the car chosen in the current
	/// scene.
	/// </summary>
	static GameObject SpeedingCar() { return GameObject.FindGameObjectWithTag("OverspeedVehicle"); }

	[Fact]
	public void C1_OneTrafficCarIsChosenAndTheLoadingCameraComesOn()
	{
		Play.Open("Game", 0);
		// One frame is enough for the scene to pick its speeding car and turn on the loading
		// camera.
		Engine.Frame(Engine.frameLength);
		Assert.Single(GameObject.FindGameObjectsWithTag("OverspeedVehicle"));
		Assert.True(Play.Active("LoadAnimCamera") && !Play.Active("AttackAction") && !Play.Active("Loading"));
	}

	[Fact]
	public void C2_TheChaseCamerasFollowTheSpeedingCar()
	{
		Play.Open("Game", 0);
		hoMove car = SpeedingCar().GetComponent<hoMove>();
		Assert.True(car.speed == 300 && Play.Find("ChaseCamera1").GetComponent<SmoothLookAt>().target == car.transform && !Play.Active("HUD"));
		Engine.Run(1);
		// After one second the car has moved past waypoint 0 but not beyond waypoint 6, and it is
		// still at chase speed.
		Assert.True(car.currentPoint > 0 && car.currentPoint <= 6 && car.speed == 300 && Play.Active("ChaseCamera1"));
		Engine.Run(2);
		// At three seconds the chase is over: the car slows from 300 to 50, child 6 is shown, the
		// HUD replaces ChaseCamera1, and the static overSpeed flag is cleared.
		Assert.True(car.speed == 50 && car.transform.GetChild(6).gameObject.activeSelf && Play.Active("HUD") && Play.Active("Panel") && !Play.Active("ChaseCamera1") && !GameConstants.overSpeed);
	}

	[Fact]
	public void C3_AVehicleStopsWhileSomethingIsAhead()
	{
		Play.Open("Game", 0);
		Engine.Run(10);
		GameObject car = SpeedingCar();
		hoMove move = car.GetComponent<hoMove>();
		Assert.True(move.speed == 0 && GameConstants.laser && GameConstants.animationComplete && Play.Active("PoliceCar"));
		Play.Tap("FlyButton");
		// Flying off lets traffic move again: the wheel angles are read here so the next check can
		// prove that child 1 turned.
		Play.Drag("Scroller", 0, 20);
		Vector3 wheel = car.transform.GetChild(1).eulerAngles;
		Engine.Run(1);
		Assert.True(!Play.Active("PoliceCar") && move.speed == 50 && car.transform.GetChild(1).eulerAngles != wheel);
		Engine.Run(2);
		// Two more seconds carry the car to its last waypoint, so currentPoint ends at Length - 1.
		Assert.Equal(move.waypoints.Length - 1, move.currentPoint);
	}

	[Fact]
	public void C4_TwoMoreVehiclesAppearEveryTenSeconds()
	{
		Play.Open("Game", 0);
		Engine.Run(10);
		// Spawning doubles as a count: 10 s gives Vehicle1 and Vehicle2, and 20 s gives up to
		// Vehicle4, two per ten seconds.
		Assert.True(Play.Active("Vehicle1") && Play.Active("Vehicle2") && !Play.Active("Vehicle3"));
		Engine.Run(10);
		Assert.True(Play.Active("Vehicle4") && !Play.Active("Vehicle5"));
	}
}
