/*
 * Moves a meteor fragment with a steady drift and spin. It explodes when it hits ground, platforms
 * or obstacles, and it is destroyed once it leaves view after having been seen.
 */
using UnityEngine;

public class MeteorChunkScript : MonoBehaviour {
	public float movementX;
	public float movementY;
	private float rotationAmount = 6;
	private float rotationStep = 100;
	private Vector3 newPosition = Vector3.zero;
	private bool hasBeenSeenByCamera;
	public GameObject explosion;

	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {
		// The target angle climbs 100 degrees per second while the rotation eases toward it, which
		// gives a continuous spin.
		transform.rotation = Quaternion.Slerp( transform.rotation, Quaternion.Euler(0, 0, rotationAmount), Time.deltaTime*2 );
		rotationAmount += Time.deltaTime*rotationStep;
		// Each frame eases toward a point one movement step ahead, so the drift speed scales with
		// movementX and movementY.
		newPosition = new Vector3 (transform.position.x + movementX, transform.position.y + movementY, 0);
		transform.position = Vector3.Slerp (transform.position, newPosition, Time.deltaTime * 2);
	}
	void OnCollisionEnter2D(Collision2D col){
		if (col.gameObject.tag == "Ground" ||
		    col.gameObject.tag == "Platform" ||
		    col.gameObject.tag == "Obstacle") {
			destroyMeteorChunk();
		} 
	}
	void destroyMeteorChunk(){
		Instantiate(explosion, transform.position, transform.rotation);
		Destroy (gameObject);
	}
	void OnBecameVisible(){
		hasBeenSeenByCamera = true;
	}
	/// <summary>
	/// The seen flag keeps a chunk that spawns off screen from being removed before it ever
	/// appears.
	/// </summary>
	void OnBecameInvisible(){
		if (hasBeenSeenByCamera) {
			Destroy (gameObject);
		}
	}
	public void moveInDirection(float mX, float mY){
		movementX = mX;
		movementY = mY;
	}
	public void setScale(float newScaleFactor){
		transform.localScale = new Vector3 (newScaleFactor, newScaleFactor, 1.0f);
	}
}
