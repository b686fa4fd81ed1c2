using UnityEngine;

/// <summary>
/// Plays the blast-off animation once, then removes itself after lifetime seconds of scaled time.
/// </summary>
public class BlastOffScript : MonoBehaviour {
	
	private Animator myAnim;
	
	private float elapsedTime = 0;
	private float lifetime = 2.0f;
	
	// Use this for initialization
	void Start () {
		myAnim = gameObject.GetComponent<Animator>();
		
		myAnim.SetTrigger("BlastOffTrigger");
	}
	
	// Update is called once per frame
	void Update () {
		elapsedTime += Time.deltaTime;
		if (elapsedTime >= lifetime) {
			Destroy(gameObject);
		}
	}
}
