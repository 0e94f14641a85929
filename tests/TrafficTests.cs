/*
 * Tests the AI cars on level 3. Traffic starts the race and waits past the 3-second countdown, and
 * Place moves the traffic car, then runs two frames so its steering and wheel poses follow the new
 * pose. The traffic car is checked for steering toward its path nodes, lapping them, avoiding the
 * cone, braking in a sector, and reversing then respawning when stuck. The prop car is checked for
 * following its nodes and resuming its route after a hit, and the path for the gizmos it draws.
 */
using StandIn;
using UnityEngine;
using Xunit;

public class TrafficTests
{
	static AICarEngineScript Traffic()
	{
		Game.Race(3);
		Game.Seconds(3.1f);
		return Game.Get<AICarEngineScript>("TrafficCar");
	}

	static void Place(AICarEngineScript car, float x, float z, float yaw)
	{
		car.transform.position = new Vector3(x, 0.5f, z);
		car.transform.localEulerAngles = new Vector3(0f, yaw, 0f);
		Host.RunFrames(2);
	}

	[Fact]
	public void TheTrafficCarSteersTowardItsNodesLapsThemAndSitsItsWheelsOnTheGround()
	{
		AICarEngineScript car = Traffic();
		Game.Find("Cone").SetActive(false);

		Place(car, 10f, 8f, 90f);
		// From (10, 8) facing +x, the offset to the target node is (20, 0, 3). The expected angle
		// is 3 / sqrt(409) * 45, about 6.68 degrees, and both front wheels must match it.
		Assert.Equal(3f / new Vector3(20f, 0f, 3f).magnitude * 45f, car.wheelFL.steerAngle, 3);
		Assert.Equal(car.wheelFL.steerAngle, car.wheelFR.steerAngle);
		// The front-left and back-right wheel transforms sit at y 0.4 after the update.
		Assert.Equal(0.4f, car.FL.position.y, 4);
		Assert.Equal(0.4f, car.BR.position.y, 4);
		// The brake light stays off while the car is not braking.
		Assert.False(Game.Lit("TrafficCar/BrakeLightL"));

		// Past each node in turn: after the last, the car aims at the first again.
		for (int n = 0; n < 4; n++) {
			Vector3 node = Game.Find("0/AI Zone/Path (0)/Node (" + n + ")").transform.position;
			Place(car, node.x, node.z, 90f);
		}
		// After passing all four nodes, placing the car at (60, 0) facing +z makes it steer hard,
		// below -40 degrees, back toward the first node.
		Place(car, 60f, 0f, 0f);
		Assert.True(car.wheelFL.steerAngle < -40f);
	}

	[Fact]
	public void TheTrafficCarAvoidsBoxesBrakesInASectorAndRecoversWhenStuck()
	{
		AICarEngineScript car = Traffic();
		GameObject cone = Game.Find("Cone");

		// The cone stands ahead and to the left, in reach of the left front sensor only.
		Host.RunFrames(1);
		// With only the left front sensor reaching the cone, the car steers -10.8 without braking.
		// Moving the cone to (16, 0.5, 5) gives +12 steer and 10 brake torque.
		Assert.Equal(-10.8f, car.wheelFL.steerAngle, 3);
		Assert.Equal(0f, car.wheelFL.brakeTorque);
		cone.transform.position = new Vector3(16f, 0.5f, 5f);
		Host.RunFrames(1);
		Assert.Equal(12f, car.wheelFL.steerAngle, 3);
		Assert.Equal(10f, car.wheelFL.brakeTorque);
		cone.SetActive(false);

		GameObject sector = Game.Find("BreakingSector");
		// Speed is derived from wheel rpm: 100 rpm gives 38.
		car.wheelBL.rpm = 100f;
		Host.RunFrames(1);
		Assert.Equal(38f, car.currentSpeed);
		// At that speed, a Stay in the braking sector sets inSector and 100 brake torque, and the
		// brake light comes on. At 0 rpm a Stay clears both, and after Exit the motor torque is
		// back at 50.
		Host.Trigger(sector, car.gameObject, "Stay");
		Assert.True(car.inSector);
		Assert.Equal(100f, car.wheelFR.brakeTorque);
		Host.RunFrames(1);
		Assert.True(Game.Lit("TrafficCar/BrakeLightR"));
		car.wheelBL.rpm = 0f;
		car.wheelBL.motorTorque = 0f;
		Host.RunFrames(1);
		Host.Trigger(sector, car.gameObject, "Stay");
		Assert.False(car.inSector);
		Assert.Equal(0f, car.wheelFR.brakeTorque);
		Host.Trigger(sector, car.gameObject, "Exit");
		Host.RunFrames(1);
		Assert.False(Game.Lit("TrafficCar/BrakeLightR"));
		Assert.Equal(50f, car.wheelBL.motorTorque);

		// With both counters zeroed and the car held still, after 2.1 s it reverses at -250
		// torque. Three seconds later it respawns at z 5 on one of four x positions, facing +x
		// with no torque.
		car.reverCounter = 0f;
		car.respawnCounter = 0f;
		Game.Seconds(2.1f);
		Assert.True(car.reversing);
		Assert.Equal(-250f, car.wheelFL.motorTorque);
		Game.Seconds(3f);
		Vector3 at = car.transform.position;
		Assert.Equal(5f, at.z, 3);
		Assert.Contains(at.x, new[] { 30f, 80f, 130f, 180f });
		Assert.Equal(90f, car.transform.localEulerAngles.y, 3);
		Assert.Equal(0f, car.wheelFL.motorTorque);
	}

	[Fact]
	public void APropCarFollowsItsNodesAndGoesBackToItsRouteFiveSecondsAfterAHit()
	{
		Game.Race(3);
		GameObject prop = Game.Find("PropCar");

		Game.Seconds(1f);
		// One second in, the prop car is near x 50, and eight seconds later it has moved below z
		// -8.1.
		Assert.InRange(prop.transform.position.x, 49.5f, 51f);
		Game.Seconds(8f);
		Assert.True(prop.transform.position.z < -8.1f);

		// After a hit it stays where it is for 4.9 s. By 5.1 s it is back near (40, -8), and it
		// heads off its route line again within 30 s.
		Host.Collide(prop, Game.Player, Vector3.zero, "Enter");
		Game.Seconds(4.9f);
		Assert.True(prop.transform.position.z < -8.1f);
		Game.Seconds(0.2f);
		Assert.InRange(prop.transform.position.x, 40f, 41f);
		Assert.Equal(-8f, prop.transform.position.z, 3);
		Game.Seconds(30f);
		Assert.True(prop.transform.position.z < -8.1f);

		// On a route whose last node stands short of the first, the car heads from there to node 1.
		Game.Race(3);
		prop = Game.Find("PropCar");
		Vector3[] open = { new Vector3(50f, 0.5f, -8f), new Vector3(50f, 0.5f, -16f), new Vector3(40f, 0.5f, -16f), new Vector3(40f, 0.5f, -12f) };
		for (int n = 1; n <= open.Length; n++) {
			Game.Find("PropNode (" + n + ")").transform.position = open[n - 1];
		}
		// After 40 s on the moved nodes, the car still stays within x 36 to 54, close to the
		// nodes' 40 to 50 span.
		Game.Seconds(40f);
		Assert.InRange(prop.transform.position.x, 36f, 54f);
	}

	[Fact]
	public void ThePathDrawsALineToEachNodeAndASphereOnIt()
	{
		Game.Race(3);
		Host.RunFrames(1);

		Transform path = Game.Find("0/AI Zone/Path (0)").transform;
		string first = path.Find("Node (0)").position.ToString(), second = path.Find("Node (1)").position.ToString();
		// Twenty spheres and twenty lines are drawn in one frame. There is a sphere on each node
		// and a line from the previous node to it, and node 0's line starts and ends at node 0
		// itself.
		Assert.Equal(20, Host.GizmoSpheres.Count);
		Assert.Equal(20, Host.GizmoLines.Count);
		Assert.Contains(Host.GizmoSpheres, sphere => sphere.ToString() == second);
		Assert.Contains(Host.GizmoLines, line => line[0].ToString() == first && line[1].ToString() == second);
		Assert.Contains(Host.GizmoLines, line => line[0].ToString() == first && line[1].ToString() == first);
	}
}
