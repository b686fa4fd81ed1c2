/*
 * Builds the game-over screen after a pause. Start launches a coroutine that waits showMenuDelay
 * seconds and then spawns the retry button 2.5 units right of this object, the back button 2.5
 * units left and the dialog at its center.
 */
using UnityEngine;
using System.Collections;

public class GameOverMenuScript : MonoBehaviour {

	public GameObject gameOverDialog;
	public GameObject retryButton;
	public GameObject backButton;
	public float showMenuDelay = 1.5f;
	private Vector3 retryButtonOffset = Vector3.zero;
	private Vector3 backButtonOffset = Vector3.zero;
	void Start () {
		retryButtonOffset.x = 2.5f;
		backButtonOffset.x = -2.5f;

		StartCoroutine (createButtons ());
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	IEnumerator createButtons(){
		yield return new WaitForSeconds(showMenuDelay);
		Instantiate(retryButton, transform.position+retryButtonOffset, transform.rotation);
		Instantiate(backButton, transform.position+backButtonOffset, transform.rotation);
		Instantiate(gameOverDialog, transform.position, transform.rotation);
	}
}
