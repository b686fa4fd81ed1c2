using UnityEngine;

public class EarthScript : MonoBehaviour {
	
	private Vector3 myRotation;
	
	// Use this for initialization
	void Start () {
		myRotation = new Vector3(1,0,0);
	}
	
	// Update is called once per frame
	void Update () {
		// Turns 1 degree about x each frame, so the speed depends on frame rate.
		transform.Rotate(myRotation);
	}
}
