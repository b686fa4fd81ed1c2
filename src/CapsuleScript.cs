using UnityEngine;
using System.Collections;

/// <summary>
/// Drives the lander: input, fuel, landing and crash checks, scoring, pausing and level setup.
/// </summary>
public class CapsuleScript : MonoBehaviour {

	//This really should be declared at global scope
	private enum CapsuleState {RESCUING, RETURNING, LANDED, FALLING, CRASHED, REFUELING};
	private enum ControlScheme {PC_KEYBOARD, TOUCHSCREEN, OTHER};
	private ControlScheme controlScheme;
	private CapsuleState state = CapsuleState.RESCUING;
	
	public GameObject mainThruster;
	private GameObject myMainThruster;
	
	public GameObject sideThruster;
	private GameObject mySideThruster;
	
	public GameObject capsuleDebrisBase;
	public GameObject capsuleDebrisMid;
	public GameObject capsuleDebrisTop;
	public GameObject capsuleDebrisLegLeft;
	public GameObject capsuleDebrisLegRight;
	public GameObject capsuleDebrisSidethrusterLeft;
	public GameObject capsuleDebrisSidethrusterRight;
	public GameObject capsuleDebrisSatellite;
	public GameObject capsuleDebrisDoodad;
	
	public GameObject explosion;
	
	public GameObject blastOff;
	
	public GameObject gameOverMenu;

	public GameObject platform;
	public GameObject obstacle;
	
	public GameObject levelCompleteDialog;
	
	public GameObject pauseDialog;
	private GameObject myPauseDialog;
	
	public GameObject mothershipReturnDialog;
	
	/// <summary>
	/// These limits are overwritten in Start, so the values set there are the ones in use.
	/// </summary>
	private float maxVelRescuing = -0.2f;
	private float maxVelReturning = 0.2f;
	
	private SpriteRenderer mySpriteRenderer;
	
	public Sprite spriteLanderRescuing;
	public Sprite spriteLanderReturning;
	
	public GameObject capsuleLauncher;
	
	private float mainThrustForce = 12.0f;
	private float lateralThrustForce = 1.5f;
	
	private float maxLateralVelocity = 1.5f;
	private float minLateralVelocity = -1.5f;
	
	public float speed = 0.01f;
	
	//This is used for changing the relationship between acceleromater input and land speed.
	private float acceleromaterDeadzone = 0.225f;
	
	private bool grounded = false;
	private bool doGroundedCheck = true;
	private float groundCheckOffset = -0.35f;
	private Vector2 groundCheck = Vector2.zero;
	
	private Vector3 accelDir = Vector3.zero;
	
	private bool launcherAttached = true;
	
	private Animator myAnimator;
	
	private float fuelLevel = 1.0f;
	private float fuelConsumptionMainThruster = 0.001f;
	private float fuelConsumptionSideThruster = 0.0005f;
	
	private GameObject[] fuelGauges;
	private GameObject theFuelGauge;
	
	private GameObject[] levelIndicators;
	private GameObject theLevelIndicator;
	
	private GameObject[] scoreIndicators;
	private GameObject theScoreIndicator;
	
	private int currentLevel = 1;
	private int currentScore = 0;
	
	public bool collideWithMeteors = true;
	
	private float pauseSavedTimeScale;
	
	//This is set during OnCollisionEnter when the spacecraft lands on a platform.
	//It is then used by the 'PauseForLanding' coroutine to access the current platform.
	private GameObject currentPlatform;
	
	private AudioSource myAudioSource;
	
	public AudioClip sfxBlastoff;
	public AudioClip sfxRescueComplete;
	public AudioClip sfxLevelComplete;
	public AudioClip sfxLowFuelWarning;
	private bool havePlayedLowFuelWarning = false;
	public AudioClip sfxEmergencyProcedures;
	private bool havePlayedEmergencyProcedures = false;
	
	void Awake() {
		gameObject.AddComponent<AudioSource>();
		myAudioSource = gameObject.GetComponent<AudioSource>();
		myAudioSource.Stop();
	}
	
	// Use this for initialization
	void Start () {
		// Mobile platforms get touch and tilt; desktop players and anything else (such as the
		// editor) fall through to keyboard.
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.BlackBerryPlayer) {
			controlScheme = ControlScheme.TOUCHSCREEN;
		} else if (Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.OSXPlayer) {
			controlScheme = ControlScheme.PC_KEYBOARD;
		} else {
			controlScheme = ControlScheme.OTHER;
		}

		Screen.orientation = ScreenOrientation.LandscapeRight;
		
		Input.gyro.enabled = false;
		
		// Sets gravity for the whole scene, not just this capsule.
		Physics2D.gravity = new Vector2(0.0f, -1.622f);
		// Main thrust equals gravity's size, so thrusting cancels the pull once per frame rather
		// than pushing upward hard; with -1.622 gravity the force is 1.622.
		mainThrustForce = Mathf.Abs(Physics2D.gravity.y) / 1.0f;
		
		maxVelRescuing = -0.2f;
		
		maxVelReturning = 2.0f;
		
		// The ground probe is a point 0.35 units below the capsule's centre.
		groundCheck = new Vector2(transform.position.x, transform.position.y + groundCheckOffset);

		myAnimator = GetComponent<Animator>();
		
		myMainThruster = Instantiate(mainThruster, transform.position, transform.rotation) as GameObject;
		mySideThruster = Instantiate(sideThruster, transform.position, transform.rotation) as GameObject;
		
		myMainThruster.GetComponent<MainThrusterScript>().TurnOffThruster();
		mySideThruster.GetComponent<SideThrusterScript>().TurnOffThruster();
		
		mySpriteRenderer = gameObject.GetComponent<SpriteRenderer>();
		
		fuelGauges = GameObject.FindGameObjectsWithTag("FuelGauge");
		// Only the last object with the tag is kept; with none, theFuelGauge stays null and Update
		// will throw.
		foreach (GameObject fuelGauge in fuelGauges) {
			theFuelGauge = fuelGauge;
		}
		
		
		levelIndicators = GameObject.FindGameObjectsWithTag("LevelIndicator");
		// Same rule as the fuel gauge: the last match wins, and increaseScore needs one to exist.
		foreach (GameObject levelIndicator in levelIndicators) {
			theLevelIndicator = levelIndicator;
		}
		
		Vector2 offset = Vector2.zero;
		// Puts the level and score text 32 pixels from the right and 16 from the top of the
		// screen.
		offset.x = Screen.width - 32;
		offset.y = Screen.height - 16;
		theLevelIndicator.GetComponent<GUIText>().pixelOffset = offset;
		
		myPauseDialog = Instantiate(pauseDialog, Vector3.zero, Quaternion.identity) as GameObject;
		myPauseDialog.renderer.enabled = false;

		// Adding zero only refreshes the level and score text.
		increaseScore(0);
		startNextLevel();
	}
	
	// Update is called once per frame
	void Update () {
		// The thrusters are separate objects, so they must be moved to the capsule every frame.
		myMainThruster.GetComponent<MainThrusterScript>().moveTo(transform.position, transform.rotation);
		mySideThruster.GetComponent<SideThrusterScript>().moveTo(transform.position, transform.rotation);
		
		groundCheck = new Vector2(transform.position.x, transform.position.y + groundCheckOffset);
		
		if (doGroundedCheck) {
			// Once grounded is true the check stops until PauseForLanding turns it back on, so
			// grounded stays latched through the landing.
			grounded = Physics2D.Linecast(transform.position, groundCheck, 1 << LayerMask.NameToLayer("Ground"));
			
			if (grounded) {
				doGroundedCheck = false;
			}
		}
		
		if (controlScheme == ControlScheme.TOUCHSCREEN) {
			// Touch input is not blocked while paused, unlike the keyboard branch below.
			if (state != CapsuleState.LANDED && state != CapsuleState.REFUELING) {
				if (Input.touchCount > 0) {
					mainThrustOn();
				} else {
					mainThrustOff();
				}
				
				accelDir = Input.acceleration;
				
				// Tilt is normalized so the deadzone compares direction only; a sideways share of
				// 0.225 or less fires no side thruster.
				if (accelDir.normalized.x > acceleromaterDeadzone) {
					leftThrustOn(accelDir.normalized.x);
				} else if (accelDir.normalized.x < -acceleromaterDeadzone) {
					rightThrustOn(accelDir.normalized.x);
				} else {
					sideThrustersOff();
				}
			}
		}
		 else if (controlScheme == ControlScheme.PC_KEYBOARD || controlScheme == ControlScheme.OTHER) {
			if (state != CapsuleState.LANDED && state != CapsuleState.REFUELING && !IsGamePaused()) {
				if (Input.GetKey("x")) {
					mainThrustOn();
				} else {
					mainThrustOff();
				}
				
				float input = Input.GetAxis("Horizontal");
				
				// Positive horizontal input calls leftThrustOn, which pushes toward +x.
				if (input > 0) {
					leftThrustOn(input);
				} else if (input < 0) {
					rightThrustOn(input);
				} else {
					sideThrustersOff();
				}
			}
		 }
		
		// Escape quits at once, whatever the state.
		if (Input.GetKeyDown("escape")) {
			Application.Quit();
		}
		
		if (Input.GetKeyDown("p")) {
			// The dialog is only shown or hidden here; GoToNextLevel unpauses without touching it.
			if (IsGamePaused()) {
				myPauseDialog.renderer.enabled = false;
				UnPauseGame();
			}else {
				myPauseDialog.renderer.enabled = true;
				PauseGame();
			}
		}
		
		theFuelGauge.GetComponent<FuelGaugeScript>().setFuelLevel(fuelLevel);
		
		// Each warning plays once per tank of fuel; both flags are reset on refuelling at the
		// mothership.
		if (fuelLevel < 0.2f && !havePlayedLowFuelWarning) {
			havePlayedLowFuelWarning = true;
			myAudioSource.clip = sfxLowFuelWarning;
			myAudioSource.Play();
		}
		
		if (fuelLevel <= 0.0f && !havePlayedEmergencyProcedures) {
			havePlayedEmergencyProcedures = true;
			myAudioSource.clip = sfxEmergencyProcedures;
			myAudioSource.Play();
		}
	}
	
	void OnCollisionEnter2D (Collision2D col) {
		
		//Collided with a platform.
		if (col.gameObject.tag == "Platform") {
		
			//Can't do these *if we've already landed on that platform*.
			if (state != CapsuleState.LANDED) {
			
				//We are being checked for a crash
				if (col.relativeVelocity.y < -1.0f || col.gameObject.GetComponent<PlatformScript>().hasBeenRescued()) {
				
					state = CapsuleState.CRASHED;
					destroyCapsule();
				
				}
				
				//No crash
				else if (grounded) {
				
					//This has to be grounded, otherwise the spacecraft can slam on the side of an
					//object and slip into the ground. This really means it "slams"; what happens next
					//is a case of bad luck, I think.
					
					//Must store a reference to the platform in order to rescue from this platform.
					currentPlatform = col.gameObject;
				
					state = CapsuleState.LANDED;
					
					mainThrustOff();
					sideThrustersOff();
					
					//So that if it was still doing thrusting actions prior to the coroutine being started,
					//it ends its lateral movement now.
					rigidbody2D.velocity = Vector2.zero;
				
					// Started by name so it could be stopped with StopCoroutine by the same
					// string.
					StartCoroutine("PauseForLanding");
				}
			}
		}
		
		//Collided with the ground, or colliding with an obstacle.
		else if (col.gameObject.tag == "Ground" || col.gameObject.tag == "Obstacle") {
			state = CapsuleState.CRASHED;
			destroyCapsule();
		}
		
		else {
			
		}
	}
	
	void OnTriggerEnter2D(Collider2D col) {
		
		//Player has run into the mothership
		if (col.gameObject.name == "MotherShip") {
			
			//Better to place the lander directly above the mothership
			Vector2 motherShipCenter = transform.position;
			// The mothership is taken to sit at x = 0, so only x is reset.
			motherShipCenter.x = 0;
			transform.position = motherShipCenter;
			
			rigidbody2D.velocity = Vector2.zero;
			
			mySpriteRenderer.sprite = spriteLanderRescuing;
			state = CapsuleState.RESCUING;
			launcherAttached = true;
			
			// The refuel bonus is 50 plus up to 10 for fuel left: 0.37 of a tank scores 53.
			increaseScore(50 + Mathf.FloorToInt((10.0f * fuelLevel)));
			fuelLevel = 1.0f;
			havePlayedLowFuelWarning = false;
			havePlayedEmergencyProcedures = false;
			
			//Did we rescue the last one?
			if (levelComplete()) {
				
				// REFUELING locks out input until startNextLevel sets RESCUING again.
				state = CapsuleState.REFUELING;
				
				mainThrustOff();
				sideThrustersOff();
				
				// Cleaning runs before the pause, and Destroy takes effect at the end of the frame
				// even with time stopped.
				cleanLevel();
				
				increaseScore(100);
				
				PauseGame();
				
				Instantiate(levelCompleteDialog, Vector3.zero, Quaternion.identity);
				
				myAudioSource.clip = sfxLevelComplete;
				myAudioSource.Play();
			} else {
				Vector2 dialogPosition = Vector2.zero;
				dialogPosition.y = 2.1f;
				
				Instantiate(mothershipReturnDialog, dialogPosition, Quaternion.identity);
				
				myAudioSource.clip = sfxRescueComplete;
				myAudioSource.Play();
			}
		}
		
		else if (col.gameObject.tag == "Meteor") {
			// A meteor hit does not set state to CRASHED, unlike ground and platform crashes.
			if (collideWithMeteors) {
				destroyCapsule();
			}
		}
		//Wasn't perfect but you can't escape (just double check you haven't decoupled the launcher.
		else if (col.gameObject.tag == "CapsuleLauncher") {
			destroyCapsule();
		}
		//There should never be a need for this, but I'm using it to resolve collisions between the capsule and platforms.
		//Continuing to operate the thrusters off coupled with this is what allows you to gradually slide down the sides of platforms.
		//
		//I think we wanted to keep this anyway; it's consistent with the behaviour that lead to failure at high velocity (OnCollisionEnter)
		//i.e., a high-velocity landing, or, alternatively, a collision with a meteoroid or meteoroid chunk.
		else if (col.gameObject.tag == "Platform") {
			// While landed, touching a platform trigger only stops motion instead of destroying
			// the capsule.
			if (state != CapsuleState.LANDED) {
				destroyCapsule();
			} else {
				rigidbody2D.velocity = Vector2.zero;
			}
		}
		else {
			
		}
	}
	
	//This is started once we've landed on a platform.
	IEnumerator PauseForLanding() {
		// The scientist starts moving now, but the platform only counts as rescued after the
		// two-second wait.
		currentPlatform.GetComponent<PlatformScript>().startMovingScientist(transform.position);
		// WaitForSeconds uses scaled time, so pausing also holds the landing.
		yield return new WaitForSeconds(2.0f);
		currentPlatform.GetComponent<PlatformScript>().rescue();
		
		mySpriteRenderer.sprite = spriteLanderReturning;
		Instantiate(capsuleLauncher, transform.position, transform.rotation);
		launcherAttached = false;
		
		Instantiate(blastOff, transform.position, transform.rotation);
		myAudioSource.clip = sfxBlastoff;
		myAudioSource.Play();
		
		// The capsule is lifted 0.25 units before the push so it clears the platform before
		// grounding checks resume.
		transform.Translate(new Vector2(0.0f, 0.25f));
		rigidbody2D.AddForce(new Vector2(0.0f, 15.5f));
		
		grounded = false;
		
		state = CapsuleState.RETURNING;
		
		// Grounding checks resume only after grounded is cleared and the lift, so the next landing
		// starts unlatched.
		doGroundedCheck = true;
		
		increaseScore(25);
	}
	
	void mainThrustOn () {
		if (fuelLevel > 0.0f) {
			// Fuel drops by a fixed amount per frame, so use depends on frame rate; at 0.001 a
			// full tank lasts 1000 frames of main thrust.
			fuelLevel -= fuelConsumptionMainThruster;
			myMainThruster.GetComponent<MainThrusterScript>().TurnOnThruster();
			
			if (state == CapsuleState.RESCUING) {
				// When rescuing, thrust is applied only while falling faster than 0.2 units per
				// second, so the capsule can slow its fall but not climb.
				if (rigidbody2D.velocity.y < maxVelRescuing) {
					rigidbody2D.AddForce(new Vector2(0.0f, mainThrustForce));
				}
			} else if (state == CapsuleState.RETURNING) {
				if (rigidbody2D.velocity.y < maxVelReturning) {
					rigidbody2D.AddForce(new Vector2(0.0f, mainThrustForce));
				}
			}
		} else {
			myMainThruster.GetComponent<MainThrusterScript>().TurnOffThruster();
		}
	}
	
	void mainThrustOff() {
		myMainThruster.GetComponent<MainThrusterScript>().TurnOffThruster();
	}
	
	/// <summary>
	/// The factor argument is not used; thrust is always half of lateralThrustForce.
	/// </summary>
	void leftThrustOn (float lateralThrustFactor) {
		if (fuelLevel > 0) {
			fuelLevel -= fuelConsumptionSideThruster;
			
			mySideThruster.GetComponent<SideThrusterScript>().TurnOnLeftThruster();
			
			// Force stops, and the tilt toward -3 degrees stops too, once x velocity reaches 1.5.
			if (rigidbody2D.velocity.x < maxLateralVelocity) {
				rigidbody2D.AddForce(new Vector2(0.5f * lateralThrustForce, 0.0f));
				transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(0,0,-3), Time.deltaTime * 2.0f);
			}
		} else {
			mySideThruster.GetComponent<SideThrusterScript>().TurnOffThruster();
		}
	}
	
	//Positive rotation points thruster nozzles to the right, which sends us LEFT.
	//Applying a lateral rotation propogates the rotation down the assembly, which is good. That's why we slerp to target rotation.
	void rightThrustOn (float lateralThrustFactor) {
		if (fuelLevel > 0) {
			fuelLevel -= fuelConsumptionSideThruster;
			
			mySideThruster.GetComponent<SideThrusterScript>().TurnOnRightThruster();
			
			if (rigidbody2D.velocity.x > minLateralVelocity) {
				rigidbody2D.AddForce(new Vector2(-0.5f * lateralThrustForce, 0.0f));
				transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(0,0,3), Time.deltaTime * 2.0f);
			}
		} else {
			mySideThruster.GetComponent<SideThrusterScript>().TurnOffThruster();
		}
	}
	
	void sideThrustersOff () {
		mySideThruster.GetComponent<SideThrusterScript>().TurnOffThruster();
		
		//Spacecraft rights itself when no lateral thrust.
		transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.identity, Time.deltaTime * 2.0f);
	}
	
	/// <summary>
	/// Runs on any fatal hit; spawns debris and the game-over menu.
	/// </summary>
	void destroyCapsule () {
	
		//Less spinning's better for trying to pilot the capsule debris during the disaster scene.
		float crashSpin = 10.0f;
	
		// Destroy is deferred to the end of the frame, so transform and rigidbody2D are still
		// readable below.
		Destroy(gameObject);
		
		mainThrustOff();
		sideThrustersOff();
		Destroy(myMainThruster);
		Destroy(mySideThruster);

		//Didn't want to re-declare these everytime? I know, but wasn't sure what's
		//overhead of declaring inside more local scope, if any.
		GameObject capsuleDebrisBaseInstance = Instantiate (capsuleDebrisBase, transform.position, transform.rotation) as GameObject;
		capsuleDebrisBaseInstance.rigidbody2D.AddTorque(Random.Range(-crashSpin, crashSpin));
		// Random.Range with a negative velocity gives a value between it and zero, so debris
		// follows the capsule's direction of travel.
		capsuleDebrisBaseInstance.rigidbody2D.AddForce(new Vector2 (Random.Range(0, rigidbody2D.velocity.x), Random.Range(0, rigidbody2D.velocity.y)));
		
		GameObject capsuleDebrisMidInstance = Instantiate (capsuleDebrisMid, transform.position, transform.rotation) as GameObject;
		capsuleDebrisMidInstance.rigidbody2D.AddTorque(Random.Range(-crashSpin, crashSpin));
		// The middle and top pieces get an extra upward kick of up to 500 and 750 so they fly
		// apart.
		capsuleDebrisMidInstance.rigidbody2D.AddForce(new Vector2 (Random.Range(0, rigidbody2D.velocity.x), Random.Range(rigidbody2D.velocity.y, Mathf.Abs(rigidbody2D.velocity.y) + 500)));
		
		GameObject capsuleDebrisTopInstance = Instantiate (capsuleDebrisTop, transform.position, transform.rotation) as GameObject;
		capsuleDebrisTopInstance.rigidbody2D.AddTorque(Random.Range(-crashSpin, crashSpin));
		capsuleDebrisTopInstance.rigidbody2D.AddForce(new Vector2 (Random.Range(0, rigidbody2D.velocity.x), Random.Range(rigidbody2D.velocity.y, Mathf.Abs(rigidbody2D.velocity.y) + 750)));
		
		// The legs only exist as debris while the launcher is still attached; after blast-off it
		// stays on the platform.
		if (launcherAttached) {
			GameObject capsuleDebrisLegLeftInstance = Instantiate (capsuleDebrisLegLeft, transform.position, transform.rotation) as GameObject;
			capsuleDebrisLegLeftInstance.rigidbody2D.AddTorque(Random.Range(-crashSpin, crashSpin));
			capsuleDebrisLegLeftInstance.rigidbody2D.AddForce(new Vector2 (Random.Range(0, rigidbody2D.velocity.x), Random.Range(0, rigidbody2D.velocity.y)));
			
			GameObject capsuleDebrisLegRightInstance = Instantiate (capsuleDebrisLegRight, transform.position, transform.rotation) as GameObject;
			capsuleDebrisLegRightInstance.rigidbody2D.AddTorque(Random.Range(-crashSpin, crashSpin));
			capsuleDebrisLegRightInstance.rigidbody2D.AddForce(new Vector2 (Random.Range(0, rigidbody2D.velocity.x), Random.Range(0, rigidbody2D.velocity.y)));
		}
		
		GameObject capsuleDebrisSidethrusterLeftInstance = Instantiate (capsuleDebrisSidethrusterLeft, transform.position, transform.rotation) as GameObject;
		capsuleDebrisSidethrusterLeftInstance.rigidbody2D.AddTorque(Random.Range(-crashSpin, crashSpin));
		capsuleDebrisSidethrusterLeftInstance.rigidbody2D.AddForce(new Vector2 (Random.Range(0, rigidbody2D.velocity.x), Random.Range(0, rigidbody2D.velocity.y)));
		
		GameObject capsuleDebrisSidethrusterRightInstance = Instantiate (capsuleDebrisSidethrusterRight, transform.position, transform.rotation) as GameObject;
		capsuleDebrisSidethrusterRightInstance.rigidbody2D.AddTorque(Random.Range(-crashSpin, crashSpin));
		capsuleDebrisSidethrusterRightInstance.rigidbody2D.AddForce(new Vector2 (Random.Range(0, rigidbody2D.velocity.x), Random.Range(0, rigidbody2D.velocity.y)));
		
		GameObject capsuleDebrisSatelliteInstance = Instantiate (capsuleDebrisSatellite, transform.position, transform.rotation) as GameObject;
		capsuleDebrisSatelliteInstance.rigidbody2D.AddTorque(Random.Range(-crashSpin, crashSpin));
		capsuleDebrisSatelliteInstance.rigidbody2D.AddForce(new Vector2 (Random.Range(0, rigidbody2D.velocity.x), Random.Range(0, rigidbody2D.velocity.y)));
		
		GameObject capsuleDebrisDoodadInstance = Instantiate (capsuleDebrisDoodad, transform.position, transform.rotation) as GameObject;
		capsuleDebrisDoodadInstance.rigidbody2D.AddTorque(Random.Range(-crashSpin, crashSpin));
		capsuleDebrisDoodadInstance.rigidbody2D.AddForce(new Vector2 (Random.Range(0, rigidbody2D.velocity.x), Random.Range(0, rigidbody2D.velocity.y)));
		
		Instantiate(explosion, transform.position, transform.rotation);
		
		//Smallest object elements need to go AFTER other, larger elements, so the smaller elements are on top.
		//Too much logic for doing the explosion only before Destroy(gameObject) because the gameObject is necessary for positioning. shrug.
		Instantiate(gameOverMenu, Vector3.zero, Quaternion.identity);
	}

	/// <summary>
	/// The level number is rewritten too, so the text always shows both.
	/// </summary>
	void increaseScore (int increaseAmount) {
		currentScore += increaseAmount;
		theLevelIndicator.GetComponent<GUIText>().text = "Level " + currentLevel.ToString() + "\n" + "Score " + currentScore;
	}
	
	bool levelComplete () {
	
		bool rescued = true;
	
		// With no platforms this returns true, so the level counts as complete.
		GameObject[] platforms = GameObject.FindGameObjectsWithTag("Platform");
		
		foreach (GameObject platform in platforms) {
			if (!platform.GetComponent<PlatformScript>().hasBeenRescued()) {
				rescued = false;
				break;
			}
		}
		
		return rescued;
	}
	
	//Found this to be useful for removing obstacles, platforms and meteors before relocating them.
	void cleanLevel() {
		
		GameObject[] platforms = GameObject.FindGameObjectsWithTag("Platform");
		GameObject[] obstacles = GameObject.FindGameObjectsWithTag("Obstacle");
		GameObject[] meteors = GameObject.FindGameObjectsWithTag("Meteor");
		
		GameObject[] meteorChunks = GameObject.FindGameObjectsWithTag("MeteorChunk");
		GameObject[] meteorShadows = GameObject.FindGameObjectsWithTag("MeteorShadow");
		
		// Launchers left on platforms are removed as well, so they do not pile up across levels.
		GameObject[] capsuleLaunchers = GameObject.FindGameObjectsWithTag("CapsuleLauncher");
		
		foreach (GameObject platform in platforms) {
			Destroy(platform);
		}
		
		foreach (GameObject obstacle in obstacles) {
			Destroy(obstacle);
		}
		
		foreach (GameObject meteor in meteors) {
			Destroy(meteor);
		}
		
		foreach (GameObject meteorChunk in meteorChunks) {
			Destroy(meteorChunk);
		}
		
		foreach (GameObject meteorShadow in meteorShadows) {
			Destroy(meteorShadow);
		}
		
		foreach (GameObject capsuleLauncher in capsuleLaunchers) {
			Destroy(capsuleLauncher);
		}
	}
	
	//Now based on 'empty' GameObjects which are fixed to the ground.
	void startNextLevel() {
		GameObject[] platformGenerators = GameObject.FindGameObjectsWithTag("PlatformGenerator");
		Vector3 randomSpawnLocation = Vector3.zero;
		
		BoxCollider2D boundingBox;
		
		foreach (GameObject platformGenerator in platformGenerators) {
			boundingBox = platformGenerator.gameObject.GetComponent<BoxCollider2D>();
			
			// x stays within the middle two thirds of the box width: a box 6 wide centred at 10
			// gives x in 8 to 12.
			randomSpawnLocation.x = boundingBox.transform.position.x + (Random.Range(-boundingBox.size.x / 3.0f, boundingBox.size.x / 3.0f));
			randomSpawnLocation.y = boundingBox.transform.position.y + (Random.Range(-boundingBox.size.y / 2.0f, boundingBox.size.y / 2.0f));
			
			Instantiate(platform, randomSpawnLocation, platformGenerator.transform.rotation);
			platformGenerator.gameObject.renderer.enabled = false;
		}
		
		GameObject[] obstacleGenerators = GameObject.FindGameObjectsWithTag("ObstacleGenerator");
		
		foreach (GameObject obstacleGenerator in obstacleGenerators) {
			boundingBox = obstacleGenerator.gameObject.GetComponent<BoxCollider2D>();
			
			randomSpawnLocation.x = boundingBox.transform.position.x + (Random.Range(-boundingBox.size.x / 3.0f, boundingBox.size.x / 3.0f));
			// Obstacles keep the generator's height and move only sideways.
			randomSpawnLocation.y = boundingBox.transform.position.y;
			
			Instantiate(obstacle, randomSpawnLocation, obstacleGenerator.transform.rotation);
			obstacleGenerator.gameObject.renderer.enabled = false;
		}
		
		// Level 1 has no meteor change; level n asks for n - 1 meteors from each spawner.
		if (currentLevel > 1) {
			GameObject[] meteorSpawners = GameObject.FindGameObjectsWithTag("MeteorSpawner");
			
			foreach (GameObject meteorSpawner in meteorSpawners) {
				meteorSpawner.GetComponent<MeteorSpawnerScript>().setNewMeteorCount(currentLevel - 1);
			}
		}
		
		state = CapsuleState.RESCUING;
	}
	
	//This should be called when the LEVEL COMPLETE dialog is clicked.
	public void GoToNextLevel() {
		// The text is refreshed here because increaseScore is not called on level change.
		currentLevel++;
		theLevelIndicator.GetComponent<GUIText>().text = "Level " + currentLevel.ToString() + "\n" + "Score " + currentScore;
		UnPauseGame();
		startNextLevel();
	}
	
	public void PauseGame() {
		if (!IsGamePaused()) {
			// The previous scale is saved only when not already paused, so a second pause cannot
			// overwrite it with 0.
			pauseSavedTimeScale = Time.timeScale;
			Time.timeScale = 0;
		}
	}
	
	public void UnPauseGame() {
		if (IsGamePaused()) {
			Time.timeScale = pauseSavedTimeScale;
		}
	}
	
	private bool IsGamePaused() {
		// Pause is read straight from the time scale, so anything else that sets it to 0 counts as
		// paused.
		return Time.timeScale == 0;
	}
	
	public int getCurrentLevel() {
		return currentLevel;
	}
}
