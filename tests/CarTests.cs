/*
 * Plays races through the Game helper and checks the player's car. It covers driving by held axes,
 * collisions sent by Host.Collide with a relative velocity, and what each impact does to the saved
 * health, the damage slider and its colour, the hit counter, the body mesh and the end of the
 * mission.
 */
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CarTests
{
	[Fact]
	public void TheCarDrivesWithTheAxesOnlyWhileControlIsOnAndItsSpeedMakesSparks()
	{
		// Game.Race boots afresh and loads level 2 through the level select, so no state carries
		// over from another test.
		Game.Race(2);
		GameObject car = Game.Player;
		VehicleControl control = car.GetComponent<VehicleControl>();
		ParticleSystem sparks = Game.Get<ParticleSystem>("SideCrashHitEffect");

		Host.HoldAxis("Vertical", 1f);
		Game.Seconds(1f);
		Assert.InRange(control.speed, 39f, 41f);
		Assert.InRange(car.transform.position.x, 25f, 27f);
		Host.HoldAxis("Horizontal", 1f);
		Game.Seconds(0.5f);
		Assert.True(car.transform.forward.z < -0.3f);
		Host.Collide(car, Game.Find("Barrier"), Vector3.zero, "Stay");
		Assert.Equal(1, sparks.particleCount);

		control.activeControl = false;
		car.GetComponent<Rigidbody>().velocity = Vector3.zero;
		Vector3 stopped = car.transform.position;
		Game.Seconds(1f);
		Assert.Equal(stopped.ToString(), car.transform.position.ToString());
		Assert.Equal(0f, control.speed);
		Host.Collide(car, Game.Find("Barrier"), Vector3.zero, "Stay");
		Assert.Equal(1, sparks.particleCount);
	}

	[Fact]
	public void AnImpactLowersHealthCountsTheHitDentsTheCarAndZeroHealthEndsTheMission()
	{
		GameControllerScript game = Game.Race(2);
		Game.Seconds(3.1f);
		GameObject car = Game.Player;
		Slider slider = Game.Get<Slider>("SliderPlayerDamage_PC");
		Text hits = Camera.main.GetComponent<VehicleCamera>().TextHitCounter;
		MeshFilter body = Game.Get<MeshFilter>("PoliceCar(Clone)/Body");
		Assert.Equal(2.25f, body.mesh.vertices[13].z);

		Host.Collide(car, Game.Find("Barrier"), new Vector3(20f, 0f, 0f), "Enter");

		// With no car saved, the factor is 0.5 (see the last test), so an impact of 20 costs 10 of
		// 1000 health and the slider reads 990 / 1000 = 0.99.
		Assert.Equal(990f, PlayerPrefs.GetFloat("health_PoliceCar(Clone)"));
		Assert.Equal(0.99f, slider.value, 4);
		Assert.Equal(Color.green, slider.colors.disabledColor);
		Assert.Equal("20.00", hits.text);
		Assert.True(hits.transform.parent.GetComponent<Animator>().GetBool("ShowTheHITCounter"));
		Assert.True(Game.Get<Animator>("ImageDamage").GetBool("ShowImageDamageADD"));
		Assert.True(car.GetComponent<VehicleDamage>().crashSound.isPlaying);
		Assert.Equal(0.2f, car.GetComponent<VehicleDamage>().crashSound.volume, 4);
		Assert.Equal(2, Game.Get<ParticleSystem>("SideCrashHitEffect").particleCount);
		Assert.Equal(1.95f, body.mesh.vertices[13].z, 4);
		Assert.Equal(2.25f, body.mesh.vertices[7].z);

		Host.Collide(car, Game.Find("Barrier"), new Vector3(20f, 0f, 0f), "Exit");
		Assert.False(hits.transform.parent.GetComponent<Animator>().GetBool("ShowTheHITCounter"));

		// 220 hit points pass the level's goal of 150, so the newest level is won.
		PlayerPrefs.SetInt("lastUnlockedLevel", 2);
		// Worked through: 990 − 200 × 0.5 leaves 890, and 1780 × 0.5 = 890 empties health. The
		// expected total of 220 is 20 + 200, so the impact that empties health is not added to it.
		Host.Collide(car, Game.Find("Barrier"), new Vector3(200f, 0f, 0f), "Enter");
		// The mark is taken before the final impact, so the single OnScoreSubmitted line is looked
		// for from there, after the extra 25 seconds too.
		int mark = Host.Log.Count;
		Host.Collide(car, Game.Find("Barrier"), new Vector3(1780f, 0f, 0f), "Enter");
		Assert.Equal(0f, slider.value);
		Assert.True(game.PanelResults.activeSelf);
		Assert.False(car.activeSelf);

		// Running on past the level's time leaves the results as they were.
		Game.Seconds(25f);
		Assert.Equal("220", game.TextTotalCounter.text);
		Assert.Equal("LEVEL 3 UNLOCKED !", game.TextMessage.text);
		Assert.Single(Game.LogSince(mark).Split('\n'), line => line.Contains("OnScoreSubmitted"));
	}

	[Fact]
	public void DamageFollowsEachCarsFactorTheSliderBandsAndTheSignOfTheImpact()
	{
		Game.Race(2);
		Game.Seconds(3.1f);
		GameObject car = Game.Player;
		VehicleDamage damage = car.GetComponent<VehicleDamage>();
		GameObject barrier = Game.Find("Barrier");
		Slider slider = Game.Get<Slider>("SliderPlayerDamage_PC");

		// Car 0 stands for no car saved, and car 7 for one that the table does not list.
		int[] cars = { 1, 2, 3, 4, 5, 6, 0, 7 };
		float[] factors = { 0.625f, 0.75f, 0.875f, 1f, 0.5f, 0.875f, 0.5f, 1f };
		float health = 1000f;
		// Each pass saves a car, reruns Start so the damage script reads it again, and expects an
		// impact of 8 to cost 8 times that car's factor; the losses add to 8 × 6.125 = 49, leaving
		// 951.
		for (int i = 0; i < cars.Length; i++) {
			if (cars[i] == 0) {
				Host.Prefs.Remove("MainSceneActiveCar");
			} else {
				PlayerPrefs.SetInt("MainSceneActiveCar", cars[i]);
			}
			damage.Start();
			Host.Collide(car, barrier, new Vector3(8f, 0f, 0f), "Enter");
			health -= 8f * factors[i];
			Assert.Equal(health, PlayerPrefs.GetFloat("health_PoliceCar(Clone)"));
		}

		PlayerPrefs.SetInt("MainSceneActiveCar", 4);
		damage.Start();
		// With car 4 (factor 1), an impact of 951 − 750 = 201 lands exactly on 750, in the yellow
		// band; 500 more leaves 250, in the red band.
		Host.Collide(car, barrier, new Vector3(health - 750f, 0f, 0f), "Enter");
		Assert.Equal(0.75f, slider.value);
		Assert.Equal(Color.yellow, slider.colors.disabledColor);
		Host.Collide(car, barrier, new Vector3(500f, 0f, 0f), "Enter");
		Assert.Equal(0.25f, slider.value);
		Assert.Equal(Color.red, slider.colors.disabledColor);

		// Contact normal pointing away from the car: the strength is negative, health still drops,
		// but no hit is counted.
		string counted = Camera.main.GetComponent<VehicleCamera>().TextHitCounter.text;
		var away = new Collision {
			relativeVelocity = new Vector3(10f, 0f, 0f),
			collider = barrier.GetComponent<Collider>(),
			contacts = new[] { new ContactPoint { point = car.transform.position + new Vector3(2.5f, 0f, 0f), normal = new Vector3(1f, 0f, 0f) } }
		};
		damage.OnCollisionEnter(away);
		// The impact of 10 with car 4 still costs 10, taking health from 250 to 240.
		Assert.Equal(240f, PlayerPrefs.GetFloat("health_PoliceCar(Clone)"));
		Assert.Equal(counted, Camera.main.GetComponent<VehicleCamera>().TextHitCounter.text);
		Assert.False(Game.Find("PanelResults").activeSelf);
	}
}
