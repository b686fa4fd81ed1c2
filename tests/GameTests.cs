/*
 * Plays the game scene through Session's helpers and checks thrust, fuel, landing, rescue,
 * scoring, crashes, dialogs and pausing. A test begins a scene with Program.Begin, then feeds
 * commands such as "60 x" through Play: a frame count, here with a key held. It reads the scene
 * back by object name or tag. The Capsule, Velocity and Score properties search the scene on every
 * read, so they follow reloads, and Until replays a command for at most 2000 frames until a
 * condition holds.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests : Session {
	/// <summary>
	/// Compared with null or through its bool conversion, a destroyed capsule also counts as gone,
	/// which the crash tests wait on.
	/// </summary>
	static GameObject Capsule { get { return GameObject.Find("Capsule"); } }
	static Vector2 Velocity { get { return Capsule.rigidbody2D.velocity; } }
	static string Score { get { return Get<GUIText>("LevelIndicator").text; } }

	static bool Firing (string thruster) {
		return Get<Animator>(thruster).GetBool("Firing");
	}

	/// <summary>
	/// Starts the game, plays its first frame and sets the capsule at (x, y).
	/// </summary>
	static void StartAt (float x, float y) {
		Program.Begin("game");
		Play("1");
		Capsule.transform.position = new Vector3(x, y, 0);
	}

	/// <summary>
	/// The condition is checked before each frame, so one that already holds plays no frame; if
	/// 2000 frames pass without it, the final assert fails the test.
	/// </summary>
	static void Until (Func<bool> done, string command) {
		for (int frame = 0; frame < 2000 && !done(); frame++) {
			Play(command);
		}
		Assert.True(done());
	}

	/// <summary>
	/// Sets the capsule just above the middle platform, and lands it gently with X held.
	/// </summary>
	static PlatformScript Land () {
		GameObject platform = GameObject.FindGameObjectsWithTag("Platform")[1];
		Capsule.transform.position = platform.transform.position + new Vector3(0, 0.4f, 0);
		// The scientists share one name, so the whole scene is scanned; the landing counts once
		// any of them has doWalk set.
		Until(() => Engine.scene.Any(g => g.name == "Scientist" && g.GetComponent<Animator>().GetBool("doWalk")), "1 x");
		return platform.GetComponent<PlatformScript>();
	}

	[Fact]
	public void MainThrusterSlowsTheFallAndTheGaugeFollowsTheFuel () {
		Program.Begin("game");
		Play("60");
		// Sixty frames of free fall pass 1.5 downwards; sixty more with X held slow the fall to
		// between 0.15 and 0.25.
		Assert.True(Velocity.y < -1.5f);
		Play("60 x");
		Assert.InRange(Velocity.y, -0.25f, -0.15f);
		Assert.True(Firing("MainThruster"));
		Transform gauge = GameObject.Find("FuelLevel").transform;
		// A full gauge has x scale 2, as the refuel test expects, so this range means 90 to 97.5
		// percent of the fuel is left.
		Assert.InRange(gauge.localScale.x, 1.8f, 1.95f);
		Assert.True(gauge.GetComponent<Renderer>().material.color.r > 0);
		Play("1");
		Assert.False(Firing("MainThruster"));
	}

	[Fact]
	public void EmptyTankStopsTheThrustAndEachWarningPlaysOnce () {
		StartAt(0, 30);
		Play("1100 x");
		Assert.False(Firing("MainThruster"));
		Assert.True(Velocity.y < -1);
		// Printed keeps every line written to the console. Assert.Single demands exactly one of
		// each warning line, so a warning repeated on a later frame fails.
		Assert.Single(Printed.Split('\n'), line => line == "sound lowFuelWarning");
		Assert.Single(Printed.Split('\n'), line => line == "sound emergencyProcedures");
	}

	[Theory]
	[InlineData("right", 1)]
	[InlineData("left", -1)]
	public void SideThrusterPushesAndTiltsTheCapsuleThatRightsItselfAfter (string key, int side) {
		StartAt(0, 30);
		Play("30 " + key);
		Assert.True(Firing("SideThruster"));
		Assert.Equal(side, Math.Sign(Velocity.x));
		// rotation.z is the quaternion component, the sine of half the angle, so 0.005 to 0.03 is
		// about 0.6 to 3.4 degrees. Multiplying by -side demands a negative z for right and a
		// positive z for left.
		Assert.InRange(Capsule.transform.rotation.z * -side, 0.005f, 0.03f);
		Play("120");
		Assert.False(Firing("SideThruster"));
		// Within 0.001, so under about 0.11 degrees, after 120 frames without the key.
		Assert.InRange(Capsule.transform.rotation.z, -0.001f, 0.001f);
	}

	[Fact]
	public void OnAndroidTouchFiresTheMainThrusterAndATiltPastTheDeadZoneASideThruster () {
		Program.Begin("--platform", "Android", "game");
		Play("30 touch");
		Assert.True(Firing("MainThruster"));
		// With no touch the main thruster stops, and a tilt of 0.2 lies inside the dead zone, so
		// neither thruster fires; 0.5 lies past it.
		Play("30 tilt=0.2");
		Assert.False(Firing("MainThruster"));
		Assert.False(Firing("SideThruster"));
		Play("30 tilt=0.5");
		Assert.True(Firing("SideThruster"));
		Assert.True(Velocity.x > 0);
	}

	[Fact]
	public void GentleLandingRescuesTheScientistTwoSecondsLater () {
		StartAt(0, 2);
		PlatformScript platform = Land();
		Assert.Equal(Vector2.zero, Velocity);
		float landed = Time.time;
		Until(platform.hasBeenRescued, "1");
		// The window from 1.99 to 2.04 seconds leaves room for the frame on which the rescue is
		// seen.
		Assert.InRange(Time.time - landed, 1.99f, 2.04f);
		Assert.Equal("platformRescued", platform.GetComponent<SpriteRenderer>().sprite.name);
		Assert.Equal("landerReturning", Capsule.GetComponent<SpriteRenderer>().sprite.name);
		Assert.Equal(1, Count("CapsuleLauncher"));
		Play("1");
		Assert.True(Get<Animator>("BlastOff").GetBool("BlastOffTrigger"));
		Assert.Equal("Level 1\nScore 25", Score);
		Assert.Contains("sound blastOff", Printed);
		Play("125");
		Assert.Null(GameObject.Find("BlastOff"));
	}

	[Fact]
	public void ReturnToTheMotherShipRefuelsAndScoresTheFuelLeft () {
		StartAt(0, 2);
		Until(Land().hasBeenRescued, "1 x");
		Capsule.transform.position.x += 0.5f;
		float fuel = 0;
		// fuel keeps the tank fraction, half the gauge's x scale, from the last frame before the
		// dialog appears.
		for (int frame = 0; frame < 600 && GameObject.Find("MothershipReturnDialog") == null; frame++) {
			fuel = GameObject.Find("FuelLevel").transform.localScale.x / 2;
			Play("1 x");
		}
		Assert.Equal(0, Capsule.transform.position.x);
		Assert.Equal(Vector2.zero, Velocity);
		Assert.InRange(GameObject.Find("FuelLevel").transform.localScale.x, 1.99f, 2);
		// The score is 75 plus ten times that fraction, rounded down: a fraction of 0.63 gives 75
		// + 6 = 81.
		Assert.Equal("Level 1\nScore " + (75 + Mathf.FloorToInt(10 * fuel)), Score);
		Assert.Contains("sound rescueComplete", Printed);
		Play("58");
		Assert.NotNull(GameObject.Find("MothershipReturnDialog"));
		Play("5");
		Assert.Null(GameObject.Find("MothershipReturnDialog"));
	}

	[Theory]
	[InlineData("1 n")]
	[InlineData("click LevelCompleteDialog")]
	public void LastRescueCompletesTheLevelAndTheDialogStartsTheNext (string command) {
		StartAt(0, 2.3f);
		foreach (GameObject platform in GameObject.FindGameObjectsWithTag("Platform")) {
			platform.GetComponent<PlatformScript>().rescue();
		}
		Play("1");
		Assert.Equal(0, Time.timeScale);
		Assert.NotNull(GameObject.Find("LevelCompleteDialog"));
		Assert.Equal(0, Count("Platform") + Count("Obstacle"));
		Assert.Equal("Level 1\nScore 160", Score);
		Assert.Contains("sound levelComplete", Printed);
		Play(command, "1");
		Assert.Equal(1, Time.timeScale);
		Assert.Null(GameObject.Find("LevelCompleteDialog"));
		Assert.Equal("Level 2\nScore 160", Score);
		Assert.Equal(3, Count("Platform"));
		Assert.Equal(2, Count("Obstacle"));
		Assert.Equal(4, Count("Meteor"));
	}

	[Theory]
	[InlineData("hard landing")]
	[InlineData("rescued platform")]
	[InlineData("ground")]
	[InlineData("obstacle")]
	[InlineData("launcher")]
	public void CrashLeavesDebrisAnExplosionAndTheGameOverDialog (string cause) {
		// From (-5, -1.5) the capsule falls to the ground, which is the "ground" case; the other
		// causes move it first.
		StartAt(-5, -1.5f);
		Transform platform = GameObject.FindGameObjectsWithTag("Platform")[1].transform;
		Transform obstacle = GameObject.FindGameObjectsWithTag("Obstacle")[0].transform;
		if (cause == "hard landing") {
			Capsule.transform.position = platform.position + new Vector3(0, 3, 0);
		} else if (cause == "rescued platform") {
			platform.GetComponent<PlatformScript>().rescue();
			Capsule.transform.position = platform.position + new Vector3(0, 0.3f, 0);
		} else if (cause == "obstacle") {
			Capsule.transform.position = obstacle.position + new Vector3(0, 1.2f, 0);
		} else if (cause == "launcher") {
			Until(Land().hasBeenRescued, "1");
		}
		Until(() => !Capsule, "1");
		Assert.NotNull(GameObject.Find("DebrisSatellite"));
		// Only a crash into the launcher leaves no left-leg debris.
		Assert.Equal(cause != "launcher", GameObject.Find("DebrisLegLeft") != null);
		Assert.NotNull(GameObject.Find("Explosion"));
		// The game-over dialog appears between 86 and 95 frames after the capsule is gone.
		Play("85");
		Assert.Null(GameObject.Find("GameOverDialog"));
		Play("10");
		Assert.NotNull(GameObject.Find("GameOverDialog"));
	}

	[Theory]
	[InlineData("1 r", "game")]
	[InlineData("click RetryButton", "game")]
	[InlineData("1 b", "menu")]
	[InlineData("click BackButton", "menu")]
	public void GameOverDialogRetriesOrGoesBack (string command, string level) {
		StartAt(-5, -2);
		Until(() => GameObject.Find("RetryButton") != null, "1");
		Play(command);
		Assert.Equal(level, Application.loadedLevelName);
		Assert.Equal(level == "game", Capsule != null);
	}

	[Fact]
	public void PPausesAndResumesAndEscapeQuits () {
		Program.Begin("game");
		Play("30", "1 p");
		Vector3 held = Capsule.transform.position;
		Play("30");
		Assert.Equal(0, Time.timeScale);
		// With the time scale at 0, thirty frames leave the capsule where it was.
		Assert.Equal(held, Capsule.transform.position);
		Assert.True(Get<Renderer>("PauseDialog").enabled);
		Play("1 p");
		Assert.Equal(1, Time.timeScale);
		Assert.False(Get<Renderer>("PauseDialog").enabled);
		Play("1 escape");
		Assert.True(Application.hasQuit);
	}
}
