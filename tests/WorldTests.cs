/*
 * Checks the game world around the capsule: meteor spawning, bursts and replacement, the capsule's
 * wrap at the edges, the camera, explosions, decoration and the procedural layout scene. Meteors
 * begins the game scene, plays a frame, gives one spawner a meteor count and plays another frame.
 * A test thus gets freshly spawned meteors it can place before the next frame.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class WorldTests : Session {
	static GameObject Capsule { get { return GameObject.Find("Capsule"); } }

	static GameObject[] Meteors (MyConstants.Directions side, int count) {
		Program.Begin("game");
		Play("1");
		// The enum member's name is appended, so NORTH gives "MeteorSpawnerNORTH".
		Get<MeteorSpawnerScript>("MeteorSpawner" + side).setNewMeteorCount(count);
		Play("1");
		return GameObject.FindGameObjectsWithTag("Meteor");
	}

	[Fact]
	public void EachSpawnerKeepsItsMeteorsMovingAwayFromItsSide () {
		Program.Begin("game");
		Play("1");
		foreach (GameObject spawner in GameObject.FindGameObjectsWithTag("MeteorSpawner")) {
			spawner.GetComponent<MeteorSpawnerScript>().setNewMeteorCount(1);
		}
		Play("1");
		GameObject[] meteors = GameObject.FindGameObjectsWithTag("Meteor");
		Assert.Equal(4, meteors.Length);
		Assert.Equal(4, Count("MeteorShadow"));
		foreach (GameObject meteor in meteors) {
			Vector3 p = meteor.transform.position;
			MeteorScript script = meteor.GetComponent<MeteorScript>();
			// away is the speed component pointing back from the side the meteor sits beyond.
			// Above y 5 it must fall, so -movementY; below -4 it must rise; right of 6 it must
			// move left; otherwise it must move right.
			float away = p.y > 5 ? -script.movementY : p.y < -4 ? script.movementY : p.x > 6 ? -script.movementX : script.movementX;
			Assert.True(p.y > 5 || p.y < -4 || p.x > 6 || p.x < -6);
			Assert.InRange(away, 0.05f, 0.3f);
		}
	}

	[Fact]
	public void MeteorBurstsOnTheGroundOrAnotherMeteorAndItsChunksExplodeOnTheGround () {
		GameObject[] meteors = Meteors(MyConstants.Directions.NORTH, 3);
		meteors[0].transform.position = new Vector3(-5, -2.6f, 0);
		meteors[1].transform.position = new Vector3(2, 5, 0);
		// Meteor 0 sits just above the ground, and meteors 1 and 2, only 0.1 apart, overlap each
		// other.
		meteors[2].transform.position = new Vector3(2.1f, 5, 0);
		Play("1");
		Assert.All(meteors, meteor => Assert.False(meteor));
		Assert.Equal(0, Count("MeteorShadow"));
		// The three bursts give 9 to 12 chunks together.
		Assert.InRange(Count("MeteorChunk"), 9, 12);
		Assert.Equal(3, Engine.scene.Count(g => g.name == "Explosion"));
		// Chunks above y 0 survive the next frame while lower ones are removed, and the spawner
		// brings the count back to 3 meteors.
		int high = GameObject.FindGameObjectsWithTag("MeteorChunk").Count(chunk => chunk.transform.position.y > 0);
		Play("1");
		Assert.Equal(high, Count("MeteorChunk"));
		Assert.Equal(3, Count("Meteor"));
	}

	[Fact]
	public void MeteorThatWasSeenAndLeftTheViewIsReplaced () {
		GameObject meteor = Meteors(MyConstants.Directions.NORTH, 1)[0];
		// At (3, 0) the meteor is in view and seen. Moved to (0, 20), it is gone two frames later,
		// and one replacement spawns.
		meteor.transform.position = new Vector3(3, 0, 0);
		Play("1");
		Assert.True(meteor);
		meteor.transform.position = new Vector3(0, 20, 0);
		Play("2");
		Assert.False(meteor);
		Assert.Equal(1, Count("Meteor"));
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void MeteorDestroysTheCapsuleWhenItCollidesWithMeteors (bool collideWithMeteors) {
		GameObject meteor = Meteors(MyConstants.Directions.NORTH, 1)[0];
		Capsule.GetComponent<CapsuleScript>().collideWithMeteors = collideWithMeteors;
		meteor.transform.position = Capsule.transform.position;
		Play("1");
		Assert.Equal(collideWithMeteors, Capsule == null);
	}

	[Theory]
	[InlineData(5.4f, -5.2f)]
	[InlineData(-5.4f, 5.2f)]
	public void CapsuleWrapsAtTheEdgesKeepingItsHeightAndVelocity (float x, float wrapped) {
		Program.Begin("game");
		Play("30");
		Capsule.transform.position.x = x;
		// Velocity x equals the position, so the capsule keeps heading out. After one frame it
		// reappears at the opposite edge (5.4 becomes -5.2), having fallen at most 0.02.
		Capsule.rigidbody2D.velocity.x = x;
		float y = Capsule.transform.position.y;
		Play("1");
		Assert.Equal(wrapped, Capsule.transform.position.x);
		Assert.InRange(Capsule.transform.position.y, y - 0.02f, y);
		Assert.Equal(x, Capsule.rigidbody2D.velocity.x);
	}

	[Fact]
	public void CameraFollowsTheCapsuleAndStopsWhenItIsGone () {
		Program.Begin("game");
		Play("60");
		// The camera holds the capsule's x and y, 5 units back on z.
		Assert.Equal(Capsule.transform.position + new Vector3(0, 0, -5), GameObject.Find("Main Camera").transform.position);
		Capsule.transform.position = new Vector3(-5, -2, 0);
		// From (-5, -2) the capsule is gone within 20 frames, after which the camera stays where
		// it was.
		Play("20");
		Assert.Null(Capsule);
		Vector3 stopped = GameObject.Find("Main Camera").transform.position;
		Play("20");
		Assert.Equal(stopped, GameObject.Find("Main Camera").transform.position);
	}

	[Fact]
	public void ProceduralTestLaysOutPlatformsAndObstaclesAndLaysThemOutAnewOnR () {
		Program.Begin("proceduralTest");
		Play("1");
		GameObject[] generators = GameObject.FindGameObjectsWithTag("PlatformGenerator");
		GameObject[] platforms = GameObject.FindGameObjectsWithTag("Platform");
		Assert.Equal(3, platforms.Length);
		for (int i = 0; i < 3; i++) {
			// Generators and platforms are paired by index in search order. Each platform lies
			// within 2/3 across and 0.5 up or down of its generator.
			Vector3 offset = platforms[i].transform.position - generators[i].transform.position;
			Assert.InRange(offset.x, -2 / 3f, 2 / 3f);
			Assert.InRange(offset.y, -0.5f, 0.5f);
			Assert.False(generators[i].renderer.enabled);
		}
		Assert.All(GameObject.FindGameObjectsWithTag("Obstacle"), obstacle => Assert.Equal(-2, obstacle.transform.position.y));
		Assert.Equal(2, Count("Obstacle"));
		Play("1 r", "1");
		Assert.Equal(3, Count("Platform"));
		// R followed by a frame lays out new platforms, so the first one moves.
		Assert.NotEqual(platforms[0].transform.position, GameObject.FindGameObjectsWithTag("Platform")[0].transform.position);
	}

	[Fact]
	public void ExplosionFadesAndGrowsFromItsOwnStartThenGoes () {
		Program.Begin("game");
		// 120 frames pass first, so the fade and growth are timed from the explosion's own
		// creation, not from the scene's start.
		Play("120");
		Object.Instantiate(Get<CapsuleScript>("Capsule").explosion, Vector3.zero, Quaternion.identity);
		Play("30");
		GameObject explosion = GameObject.Find("Explosion");
		Assert.InRange(explosion.renderer.material.color.a, 0.6f, 0.66f);
		Assert.InRange(explosion.transform.localScale.x, 1, 3);
		Assert.Contains("sound explosion", Printed);
		// The explosion is present after 30 frames and gone after 61.
		Play("31");
		Assert.False(explosion);
	}

	[Fact]
	public void EarthTurnsScientistsWaveAndObstaclesTakeASpriteASizeAndACollider () {
		Program.Begin("menu");
		Play("30");
		// Thirty degrees about x after 30 frames, compared to two decimal places.
		Assert.Equal(30, GameObject.Find("Earth").transform.rotation.eulerAngles.x, 2);
		Program.Begin("game");
		Play("1");
		Assert.All(Engine.scene.Where(g => g.name == "Scientist"), s => Assert.True(s.GetComponent<Animator>().GetBool("doWave")));
		foreach (GameObject obstacle in GameObject.FindGameObjectsWithTag("Obstacle")) {
			Assert.Contains(obstacle.GetComponent<SpriteRenderer>().sprite.name, new[] { "obstacleA", "obstacleB", "obstacleC" });
			Assert.InRange(obstacle.transform.localScale.x, 0.8f, 1.2f);
			Assert.InRange(obstacle.transform.localScale.y, 0.8f, 1.6f);
			Assert.NotNull(obstacle.GetComponent<PolygonCollider2D>());
		}
	}
}
