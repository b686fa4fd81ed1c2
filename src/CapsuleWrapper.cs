using UnityEngine;

/// <summary>
/// Teleports the capsule across the play area when it enters an edge trigger.
/// </summary>
public class CapsuleWrapper : MonoBehaviour {
	//This should be set to match the relative position of
	//the capsule wrapper.
	public MyConstants.Directions relativeDirection = MyConstants.Directions.EAST;
	
	//Used to teleport the capsule to a new location within the collider.
	private Vector3 wrappedPosition = Vector3.zero;
	
	//Number of units which the exterior wrapper colliders are offset from the central wrapper
	private float wrapOffset = 5.2f;
	
	// Use this for initialization
	void Start () {
		if (relativeDirection == MyConstants.Directions.EAST) {
			// An east wrapper sends the capsule to x = -5.2, any other direction to +5.2.
			wrappedPosition.x = -wrapOffset;
		} else {
			wrappedPosition.x = wrapOffset;
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnTriggerEnter2D (Collider2D col) {
		if (col.gameObject.tag == "Capsule") {
			wrappedPosition.y = col.gameObject.transform.position.y;
			wrappedPosition.z = col.gameObject.transform.position.z;
			// Only x changes; height and depth are kept, and velocity carries on.
			col.gameObject.transform.position = wrappedPosition;
		}
	}
}
