using UnityEngine;

public class ScientistScript : MonoBehaviour {
	private Animator myAnim;
	// Use this for initialization
	void Start () {
		myAnim = gameObject.GetComponent<Animator> ();
		// The scientist starts waving until the platform switches to walking.
		myAnim.SetBool ("doWave", true);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
