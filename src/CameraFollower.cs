using UnityEngine;

/// <summary>
/// Keeps the camera on the target's x and y, pulled back by followDistance along z.
/// </summary>
public class CameraFollower : MonoBehaviour {
	
	public Transform followTarget;
	public float followDistance = 5.0f;
	public bool useSmoothing = false;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
		//Do nothing if we don't have something to follow
		if (!followTarget) {
			return;
		}
		
		//Does the camera wish to smoothly follow?
		if (useSmoothing) {
		
			Vector3 targetPosition = new Vector3 (followTarget.position.x, followTarget.position.y, followTarget.position.z - followDistance);
		
			// The t here is Time.deltaTime, so the camera closes a per-frame fraction of the gap
			// and never quite reaches the target.
			transform.position = Vector3.Lerp(transform.position, targetPosition, Time.deltaTime);
		}
		//Otherwise, tightly follow the target
		else {
			
			transform.position = new Vector3 (followTarget.position.x, followTarget.position.y, followTarget.position.z - followDistance);
		}
	}
}
