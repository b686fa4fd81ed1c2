/*
 * Moves a spinning meteor with a shadow that follows it. A spawner sets its heading through
 * changeDirection and polls shouldDeleteFromScene. When the meteor touches another meteor, the
 * ground, a platform or an obstacle, it spawns an explosion and several chunks that carry on its
 * drift.
 */
using UnityEngine;

public class MeteorScript : MonoBehaviour {

	public float movementX;
	public float movementY;
	public GameObject meteorChunk;
	private GameObject myMeteorChunk;
	public GameObject explosion;
	public GameObject meteorShadow;
	private GameObject myShadow;
	private MeteorChunkScript tempMeteorChunkScript;
	private float rotationAmount = 6;
	private float rotationStep = 100;
	private Vector3 newPosition = Vector3.zero;
	private bool hasBeenSeenByCamera;
	private bool shouldBeDeleted = false;
	private float maxMovement = 0.3f;
	private float minMovement = 0.05f;

	// Use this for initialization
	void Start () {
		// The shadow is a separate object, so Update moves it each frame, and destroyMeteor and
		// OnDestroy remove it.
		myShadow = Instantiate (meteorShadow, transform.position, transform.rotation) as GameObject;
	}

	// Update is called once per frame
	void Update () {
		transform.rotation = Quaternion.Slerp( transform.rotation, Quaternion.Euler(0, 0, rotationAmount), Time.deltaTime*2 );
		rotationAmount += Time.deltaTime*rotationStep;
		newPosition = new Vector3 (transform.position.x + movementX, transform.position.y + movementY, 0);
		transform.position = Vector3.Slerp (transform.position, newPosition, Time.deltaTime * 2);
		myShadow.transform.position = transform.position;
	}

	void OnBecameVisible(){
		hasBeenSeenByCamera = true;
	}

	/// <summary>
	/// This only sets a flag; the spawner destroys and replaces the meteor.
	/// </summary>
	void OnBecameInvisible(){
		if (hasBeenSeenByCamera) {
			shouldBeDeleted = true;
		}
	}

	public bool shouldDeleteFromScene(){
		return shouldBeDeleted;
	}

	/// <summary>
	/// The heading points away from the named side. NORTH gives a downward vertical step, SOUTH
	/// upward, EAST leftward and WEST rightward, and the other axis is random within ±0.3.
	/// </summary>
	public void changeDirection(MyConstants.Directions direction){
		switch (direction) {
			case MyConstants.Directions.NORTH:
				movementX = Random.Range(-maxMovement, maxMovement);
				movementY = Random.Range(-minMovement, -maxMovement);
				break;
			case MyConstants.Directions.EAST:
				movementX = Random.Range(-minMovement, -maxMovement);
				movementY = Random.Range(-maxMovement, maxMovement);
				break;
			case MyConstants.Directions.SOUTH:
				movementX = Random.Range(-maxMovement, maxMovement);
				movementY = Random.Range(minMovement, maxMovement);
				break;
			case MyConstants.Directions.WEST:
				movementX = Random.Range(minMovement, maxMovement);
				movementY = Random.Range(-maxMovement, maxMovement);
				break;
			default:
				break;
		}
	}

	void OnTriggerEnter2D(Collider2D col){
		if (col.gameObject.tag == "Meteor" ||
			col.gameObject.tag == "Ground" ||
			col.gameObject.tag == "Platform" ||
			col.gameObject.tag == "Obstacle") {
			destroyMeteor();
		}
	}

	void destroyMeteor(){
		float torqueAmount = 1.5f;

		// Destroy takes effect at the end of the frame, so transform and rigidbody2D below still
		// hold the meteor's last state.
		Destroy (gameObject);
		Destroy (myShadow);
		Vector3 meteorChunkPosition = Vector3.zero;
		float chunkCreationRange = 0.075f;

		Instantiate(explosion, transform.position, transform.rotation);
		for (int i = 0; i < Random.Range (3, 5); i++) {
			// Each chunk appears within 0.075 units of the center on both axes.
			meteorChunkPosition.x = Random.Range(transform.position.x - chunkCreationRange, transform.position.x + chunkCreationRange);
			meteorChunkPosition.y = Random.Range(transform.position.y - chunkCreationRange, transform.position.y + chunkCreationRange);
			myMeteorChunk = Instantiate (meteorChunk, meteorChunkPosition, transform.rotation) as GameObject;
			myMeteorChunk.rigidbody2D.AddTorque(Random.Range(-torqueAmount,torqueAmount));
			// The push on each axis is between a quarter of the meteor's velocity and all of it.
			// For example, an x velocity of 2 gives 0.5 to 2.
			myMeteorChunk.rigidbody2D.AddForce(new Vector2(Random.Range (rigidbody2D.velocity.x/4,rigidbody2D.velocity.x), Random.Range (rigidbody2D.velocity.y/4,rigidbody2D.velocity.y)));
			tempMeteorChunkScript = myMeteorChunk.GetComponent<MeteorChunkScript>();
			tempMeteorChunkScript.moveInDirection(movementX, movementY);
			tempMeteorChunkScript.setScale(Random.Range (0.75f, 1.5f));
		}
	}
	void OnDestroy(){
		Destroy (myShadow);
	} 
}
