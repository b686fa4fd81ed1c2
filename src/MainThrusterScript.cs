/*
 * Runs the ship's main thruster effect. Start turns it on, the TurnOn and TurnOff methods flip the
 * animator's Firing flag and the sound, and moveTo keeps the flame under the ship.
 */
using UnityEngine;

public class MainThrusterScript : MonoBehaviour {
	private bool thrusterFiring;
	private Animator anim;
	public bool makeSound = true;
	private AudioSource myAudioSource;
	private Vector3 updatedPosition = Vector3.zero;


	// Use this for initialization
	void Awake () {
		// Awake runs before Start, so the sound is halted here and only plays from TurnOnThruster.
		myAudioSource = gameObject.GetComponent<AudioSource>();
		if (makeSound) {
			myAudioSource.Stop();
		}
	}
	void Start () {
		anim = GetComponent<Animator>();
		TurnOnThruster ();
	}

	// Update is called once per frame
	void Update () {
	}

	public void TurnOnThruster(){
		if(!thrusterFiring){
			thrusterFiring = true;
			anim.SetBool("Firing",true);
			if (makeSound) {
				myAudioSource.Play();
			}
		}
	}

	public void TurnOffThruster(){
		if(thrusterFiring){
			thrusterFiring = false;
			anim.SetBool("Firing",false);
			if (makeSound) {
				myAudioSource.Stop();
			}
		}
	}

	public void CallMeRemotely(){
	}

	/// <summary>
	/// The flame sits 0.17 below the given point and is flattened to z 0.
	/// </summary>
	public void moveTo(Vector3 newPosition, Quaternion newRotation){
		updatedPosition.x = newPosition.x;
		updatedPosition.y = newPosition.y - 0.17f;
		updatedPosition.z = 0;
		transform.position = updatedPosition;
		transform.rotation = newRotation;
	}
}
