/*
 * Builds each scene that the driver or a script can load by name. It makes objects with sprites,
 * colliders, bodies, tags and scripts, and fills in the fields the scripts read. Register puts the
 * builders into Engine.scenes, and Engine.Load runs one while building, so no Awake runs until the
 * whole scene exists and these fields are set. Objects passed through Prefab are taken back out of
 * the scene and kept to be cloned. Shared builders give the game and the procedural test the same
 * platforms, obstacles and generator layout.
 */
using UnityEngine;

/// <summary>
/// The scenes that the scripts load by name, made of objects that carry the real scripts, with
/// their fields set as a scene would set them. Prefabs are objects kept outside the scene.
/// </summary>
public static class Scenes {
	/// <summary>
	/// This runs on every Begin and overwrites the same four keys; Application.LoadLevel refuses
	/// any name not among them.
	/// </summary>
	public static void Register () {
		Engine.scenes["menu"] = Menu;
		Engine.scenes["instructions"] = Instructions;
		Engine.scenes["game"] = Game;
		Engine.scenes["proceduralTest"] = ProceduralTest;
	}

	static void Menu () {
		// The start button's level field names the scene it loads, which must be one of the names
		// registered above.
		Make("StartButton", 0, 1, "startButton").AddComponent<StartButtonScript>().level = "game";
		Make("HowToPlayButton", 0, 0, "howToPlayButton").AddComponent<HowToPlayButtonScript>();
		Make("QuitButton", 0, -1, "quitButton").AddComponent<QuitButtonScript>();
		Make("Earth", 3, -2, "earth").AddComponent<EarthScript>();
	}

	static void Instructions () {
		// An empty sprite name gives a SpriteRenderer with no sprite; the script chooses between
		// the keyboard and touch sprites set below.
		ControlInstructionsScript instructions = Make("ControlInstructions", 0, 0.5f, "").AddComponent<ControlInstructionsScript>();
		instructions.keyboardControlSprite = new Sprite("keyboardControls");
		instructions.touchControlSprite = new Sprite("touchControls");
		Make("BackButton", 0, -2, "backButton").AddComponent<BackButtonScript>();
	}

	/// <summary>
	/// The capsule falls from under the MotherShip toward three platforms, over the ground; the
	/// view is 10 by 6 units around the camera, which follows the capsule.
	/// </summary>
	static void Game () {
		// With the camera at the origin, the view spans x from -5 to 5 and y from -3 to 3;
		// Engine.Look uses these bounds for OnBecameVisible and OnBecameInvisible.
		Engine.viewHalfSize = new Vector2(5, 3);
		// One explosion prefab is shared by the capsule, the meteor and the meteor chunk.
		GameObject explosion = Explosion();

		// The capsule starts at (0, 2), just under the MotherShip at y 2.6.
		GameObject capsule = Make("Capsule", 0, 2, "landerRescuing", "Capsule");
		Body(capsule, 0.5f);
		// The capsule's box is a solid 0.3 square, not a trigger like the MotherShip, generators
		// and wrappers.
		Box(capsule, 0.3f, 0.3f, false);
		capsule.AddComponent<Animator>();
		CapsuleScript script = capsule.AddComponent<CapsuleScript>();
		script.mainThruster = Thruster("MainThruster");
		script.mainThruster.AddComponent<MainThrusterScript>();
		script.sideThruster = Thruster("SideThruster");
		script.sideThruster.AddComponent<SideThrusterScript>();
		script.capsuleDebrisBase = Debris("DebrisBase");
		script.capsuleDebrisMid = Debris("DebrisMid");
		script.capsuleDebrisTop = Debris("DebrisTop");
		script.capsuleDebrisLegLeft = Debris("DebrisLegLeft");
		script.capsuleDebrisLegRight = Debris("DebrisLegRight");
		script.capsuleDebrisSidethrusterLeft = Debris("DebrisSidethrusterLeft");
		script.capsuleDebrisSidethrusterRight = Debris("DebrisSidethrusterRight");
		script.capsuleDebrisSatellite = Debris("DebrisSatellite");
		script.capsuleDebrisDoodad = Debris("DebrisDoodad");
		script.explosion = explosion;
		script.blastOff = Prefab("BlastOff", "blastOff");
		script.blastOff.AddComponent<Animator>();
		script.blastOff.AddComponent<BlastOffScript>();
		// A null sprite gives no SpriteRenderer, so the menu object only holds its script and the
		// three prefabs set below.
		script.gameOverMenu = Prefab("GameOverMenu", null);
		GameOverMenuScript gameOver = script.gameOverMenu.AddComponent<GameOverMenuScript>();
		gameOver.retryButton = Prefab("RetryButton", "retryButton");
		gameOver.retryButton.AddComponent<RetryButtonScript>();
		gameOver.backButton = Prefab("BackButton", "backButton");
		gameOver.backButton.AddComponent<BackButtonScript>();
		gameOver.gameOverDialog = Prefab("GameOverDialog", "gameOver");
		script.platform = Platform();
		script.obstacle = Obstacle();
		script.levelCompleteDialog = Prefab("LevelCompleteDialog", "levelComplete");
		script.levelCompleteDialog.AddComponent<LevelCompleteDialogScript>();
		script.pauseDialog = Prefab("PauseDialog", "paused");
		script.mothershipReturnDialog = Prefab("MothershipReturnDialog", "mothershipReturn");
		script.mothershipReturnDialog.AddComponent<MothershipReturnDialogScript>();
		// The rescuing sprite is read back from the capsule, so it is the same Sprite object the
		// capsule starts with.
		script.spriteLanderRescuing = capsule.GetComponent<SpriteRenderer>().sprite;
		script.spriteLanderReturning = new Sprite("landerReturning");
		script.capsuleLauncher = Prefab("CapsuleLauncher", "capsuleLauncher", "CapsuleLauncher");
		Box(script.capsuleLauncher, 0.3f, 0.1f, true);
		script.sfxBlastoff = new AudioClip("blastOff");
		script.sfxRescueComplete = new AudioClip("rescueComplete");
		script.sfxLevelComplete = new AudioClip("levelComplete");
		script.sfxLowFuelWarning = new AudioClip("lowFuelWarning");
		script.sfxEmergencyProcedures = new AudioClip("emergencyProcedures");

		// The MotherShip is a 2 by 0.4 trigger rather than a solid box.
		Box(Make("MotherShip", 0, 2.6f, "motherShip"), 2, 0.4f, true);
		GameObject ground = Make("Ground", 0, -3, "ground", "Ground");
		// The ground shares the Ground layer with the platforms, which Platform sets the same way.
		ground.layer = LayerMask.NameToLayer("Ground");
		Box(ground, 20, 1, false);
		Generators();

		GameObject meteor = Prefab("Meteor", "meteor", "Meteor");
		Body(meteor, 1).isKinematic = true;
		Box(meteor, 0.3f, 0.3f, true);
		MeteorScript meteorScript = meteor.AddComponent<MeteorScript>();
		meteorScript.explosion = explosion;
		meteorScript.meteorShadow = Prefab("MeteorShadow", "meteorShadow", "MeteorShadow");
		meteorScript.meteorChunk = Prefab("MeteorChunk", "meteorChunk", "MeteorChunk");
		Body(meteorScript.meteorChunk, 1);
		Box(meteorScript.meteorChunk, 0.1f, 0.1f, false);
		meteorScript.meteorChunk.AddComponent<MeteorChunkScript>().explosion = explosion;
		// The spawners sit beyond the starting view. North at y 6 and south at y -5 are 10 wide,
		// past the view's half-height of 3; east and west at x 7 and -7 are 4 tall, past its
		// half-width of 5. Each is named after its side, as in MeteorSpawnerNORTH.
		Spawner(MyConstants.Directions.NORTH, 0, 6, 10, 1, meteor);
		Spawner(MyConstants.Directions.EAST, 7, 0, 1, 4, meteor);
		Spawner(MyConstants.Directions.SOUTH, 0, -5, 10, 1, meteor);
		Spawner(MyConstants.Directions.WEST, -7, 0, 1, 4, meteor);

		// These are tall triggers at x 6 and -6, just past the view's edge at 5, and each is told
		// which side it is on.
		Box(Make("EastWrapper", 6, 0, null), 1, 20, true).gameObject.AddComponent<CapsuleWrapper>().relativeDirection = MyConstants.Directions.EAST;
		Box(Make("WestWrapper", -6, 0, null), 1, 20, true).gameObject.AddComponent<CapsuleWrapper>().relativeDirection = MyConstants.Directions.WEST;

		// The gauge's fuel level indicator is a prefab, kept out of the scene.
		Make("FuelGauge", -4, 2.8f, "fuelGauge", "FuelGauge").AddComponent<FuelGaugeScript>().fuelLevelIndicator = Prefab("FuelLevel", "fuelLevel");
		// With no sprite there is no renderer, so only its text shows in the printout.
		Make("LevelIndicator", 4, 2.8f, null, "LevelIndicator").AddComponent<GUIText>();
		GameObject camera = Make("Main Camera", 0, 0, null, "MainCamera");
		// Look compares only x and y, so a z of -10 hides nothing; the MainCamera tag is how Look
		// finds the view.
		camera.transform.position = new Vector3(0, 0, -10);
		camera.AddComponent<CameraFollower>().followTarget = capsule.transform;
	}

	/// <summary>
	/// Lays out platforms and obstacles anew each time it loads; R reloads it.
	/// </summary>
	static void ProceduralTest () {
		// The generator gets its own platform and obstacle prefabs, built the same way as the
		// game's.
		LevelGenerationScript generator = Make("LevelGenerator", 0, 0, null).AddComponent<LevelGenerationScript>();
		generator.platform = Platform();
		generator.obstacle = Obstacle();
		Generators();
	}

	static void Generators () {
		// Three platform generators, each a 2 by 1 trigger, stand at x -3.5, 0 and 3.5, y -1.5.
		// The two obstacle generators below sit in the gaps at x -1.75 and 1.75, y -2. All objects
		// of each kind share one name and one tag.
		foreach (float x in new[] { -3.5f, 0, 3.5f }) {
			Box(Make("PlatformGenerator", x, -1.5f, "platformGenerator", "PlatformGenerator"), 2, 1, true);
		}
		foreach (float x in new[] { -1.75f, 1.75f }) {
			Box(Make("ObstacleGenerator", x, -2, "obstacleGenerator", "ObstacleGenerator"), 1.5f, 0.5f, true);
		}
	}

	static GameObject Platform () {
		GameObject platform = Prefab("Platform", "platformNotRescued", "Platform");
		platform.layer = LayerMask.NameToLayer("Ground");
		Box(platform, 1, 0.2f, false);
		PlatformScript script = platform.AddComponent<PlatformScript>();
		script.spriteNotRescued = platform.GetComponent<SpriteRenderer>().sprite;
		script.spriteRescued = new Sprite("platformRescued");
		script.scientist = Prefab("Scientist", "scientist");
		script.scientist.AddComponent<Animator>();
		script.scientist.AddComponent<ScientistScript>();
		return platform;
	}

	static GameObject Obstacle () {
		// An empty sprite name gives a renderer with no sprite, leaving the script to choose among
		// sprites A, B and C.
		GameObject obstacle = Prefab("Obstacle", "", "Obstacle");
		ObstacleScript script = obstacle.AddComponent<ObstacleScript>();
		script.obstacleSpriteA = new Sprite("obstacleA");
		script.obstacleSpriteB = new Sprite("obstacleB");
		script.obstacleSpriteC = new Sprite("obstacleC");
		return obstacle;
	}

	static GameObject Explosion () {
		GameObject explosion = Prefab("Explosion", "explosion");
		explosion.AddComponent<ExplosionScript>().sfxExplosion = new AudioClip("explosion");
		return explosion;
	}

	static GameObject Thruster (string name) {
		GameObject thruster = Prefab(name, name);
		thruster.AddComponent<Animator>();
		// Each thruster's clip is named after the thruster, so its sound prints under that name
		// when played.
		thruster.AddComponent<AudioSource>().clip = new AudioClip(name);
		return thruster;
	}

	static GameObject Debris (string name) {
		GameObject debris = Prefab(name, name);
		// Debris are heavy bodies of mass 5 with small solid boxes.
		Body(debris, 5);
		Box(debris, 0.1f, 0.1f, false);
		return debris;
	}

	static void Spawner (MyConstants.Directions side, float x, float y, float width, float height, GameObject meteor) {
		// Box makes the collider first, and its gameObject then carries the script; the side's
		// name completes the object name.
		MeteorSpawnerScript spawner = Box(Make("MeteorSpawner" + side, x, y, null, "MeteorSpawner"), width, height, true).gameObject.AddComponent<MeteorSpawnerScript>();
		spawner.relativeCameraDirection = side;
		spawner.meteor = meteor;
	}

	/// <summary>
	/// An object at (x, y), with a SpriteRenderer showing the named sprite unless sprite is
	/// null; an empty name leaves the sprite for a script to set.
	/// </summary>
	static GameObject Make (string name, float x, float y, string sprite, string tag = "Untagged") {
		GameObject g = new GameObject(name);
		// Look finds the camera only by the MainCamera tag, so every other object keeps the
		// default Untagged.
		g.tag = tag;
		g.transform.position = new Vector3(x, y, 0);
		// A null sprite makes no renderer at all, so Print shows no colour for the object and Look
		// never counts it as visible.
		if (sprite != null) {
			g.AddComponent<SpriteRenderer>().sprite = sprite == "" ? null : new Sprite(sprite);
		}
		return g;
	}

	static GameObject Prefab (string name, string sprite, string tag = "Untagged") {
		// The object is made in the scene, then Engine.Prefab takes it out and marks it as a
		// prefab, which also makes Engine.Destroy skip it.
		return Engine.Prefab(Make(name, 0, 0, sprite, tag));
	}

	static BoxCollider2D Box (GameObject g, float width, float height, bool trigger) {
		BoxCollider2D box = g.AddComponent<BoxCollider2D>();
		box.size = new Vector2(width, height);
		box.isTrigger = trigger;
		return box;
	}

	static Rigidbody2D Body (GameObject g, float mass) {
		Rigidbody2D body = g.AddComponent<Rigidbody2D>();
		body.mass = mass;
		return body;
	}
}
