/*
 * Spawns one platform prefab per object tagged PlatformGenerator and one obstacle prefab per
 * object tagged ObstacleGenerator, each at a random point inside that generator's BoxCollider2D,
 * then hides the generator's renderer. Pressing R reloads the "proceduralTest" scene, which runs
 * Start again and produces a new random layout.
 */
using UnityEngine;

public class LevelGenerationScript : MonoBehaviour {

	public GameObject platform;
	public GameObject obstacle;
	
	// Use this for initialization
	void Start () {
		generateLevelStuff();
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown("r")) {
			Debug.Log("Pressed R");
			Application.LoadLevel("proceduralTest");
		}
	}
	
	void generateLevelStuff() {
		GameObject[] platformGenerators = GameObject.FindGameObjectsWithTag("PlatformGenerator");
		Vector3 randomSpawnLocation = Vector3.zero;
		
		BoxCollider2D boundingBox;
		
		foreach (GameObject platformGenerator in platformGenerators) {
			boundingBox = platformGenerator.gameObject.GetComponent<BoxCollider2D>();
			
			// Only the middle two thirds of the box width is used: a box 6 units wide centred at
			// x=0 gives an x between -2 and 2.
			randomSpawnLocation.x = boundingBox.transform.position.x + (Random.Range(-boundingBox.size.x / 3.0f, boundingBox.size.x / 3.0f));
			randomSpawnLocation.y = boundingBox.transform.position.y + (Random.Range(-boundingBox.size.y / 2.0f, boundingBox.size.y / 2.0f));
			
			Instantiate(platform, randomSpawnLocation, platformGenerator.transform.rotation);
			// Hides the generator marker so that only the spawned platform is visible.
			platformGenerator.gameObject.renderer.enabled = false;
		}
		
		GameObject[] obstacleGenerators = GameObject.FindGameObjectsWithTag("ObstacleGenerator");
		
		foreach (GameObject obstacleGenerator in obstacleGenerators) {
			boundingBox = obstacleGenerator.gameObject.GetComponent<BoxCollider2D>();
			
			randomSpawnLocation.x = boundingBox.transform.position.x + (Random.Range(-boundingBox.size.x / 3.0f, boundingBox.size.x / 3.0f));
			// Obstacles keep the generator's own height; only their x is randomised.
			randomSpawnLocation.y = boundingBox.transform.position.y;
			
			Instantiate(obstacle, randomSpawnLocation, obstacleGenerator.transform.rotation);
			obstacleGenerator.gameObject.renderer.enabled = false;
		}
	}
}
