/*
 * Runs one side thruster effect that serves both sides. Either TurnOn method picks a side and
 * starts the animation and sound, TurnOffThruster stops them, and moveTo places the flame beside
 * the ship on the chosen side.
 */
using UnityEngine;

public class SideThrusterScript : MonoBehaviour {
	private bool thrusterFiring;
	private Animator anim;
	private ThrustSide currentThrustSide;
	private Vector3 updatedPosition = Vector3.zero;
	private float leftThrustOffset = -0.15f;
	private float rightThrustOffset = 0.15f;
	private Vector3 sideThrustScale = Vector3.zero;
	private AudioSource myAudioSource;

	// Use this for initialization
	void Start () {
		anim = GetComponent<Animator>();
		sideThrustScale.x = 1.0f;
		sideThrustScale.y = 1.0f;
		sideThrustScale.z = 1.0f;
		myAudioSource = gameObject.GetComponent<AudioSource> ();
		myAudioSource.Stop ();
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// While the thruster fires, calls for either side are ignored, so switching sides needs
	/// TurnOffThruster first.
	/// </summary>
	public void TurnOnLeftThruster(){
		if(!thrusterFiring){
			currentThrustSide = ThrustSide.LEFT;
			// A negative x scale mirrors the flame, and moveTo is where it gets applied.
			sideThrustScale.x = -1.0f;
			thrusterFiring = true;
			anim.SetBool("Firing",true);
			myAudioSource.Play();
		}
	}
	
	public void TurnOnRightThruster(){
		if(!thrusterFiring){
			currentThrustSide = ThrustSide.RIGHT;
			sideThrustScale.x = 1.0f;
			thrusterFiring = true;
			anim.SetBool("Firing",true);
			myAudioSource.Play();
		}
	}
	
	public void TurnOffThruster(){
		if(thrusterFiring){
			thrusterFiring = false;
			anim.SetBool("Firing",false);
			myAudioSource.Stop();
		}
	}
	
	
	/// <summary>
	/// Before any side is chosen, the enum default LEFT applies. With the ship at (2, 1) and LEFT,
	/// the flame goes to (1.85, 1.13).
	/// </summary>
	public void moveTo(Vector3 newPosition, Quaternion newRotation){
		if (currentThrustSide == ThrustSide.LEFT) {
			updatedPosition.x = newPosition.x + leftThrustOffset;
		} else if (currentThrustSide == ThrustSide.RIGHT) {
			updatedPosition.x = newPosition.x + rightThrustOffset;
		}
		transform.localScale = sideThrustScale;
		updatedPosition.y = newPosition.y + 0.13f;
		updatedPosition.z = 0;
		transform.position = updatedPosition;
		transform.rotation = newRotation;
	}
	private enum ThrustSide{
		LEFT,
		RIGHT
	};
}
