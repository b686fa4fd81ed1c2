/*
 * Closes the level-complete dialog on the N key or a click, after telling each object tagged
 * Capsule to go to the next level.
 */
using UnityEngine;

public class LevelCompleteDialogScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKey(KeyCode.N)){
			GameObject[] ship = GameObject.FindGameObjectsWithTag ("Capsule");
			foreach (GameObject g in ship) {
				g.GetComponent<CapsuleScript>().GoToNextLevel();
			}
			// Removing the dialog stops a held N key from calling GoToNextLevel again on later
			// frames.
			Destroy(gameObject);
		}
	}
	void OnMouseUpAsButton(){
		GameObject[] ship = GameObject.FindGameObjectsWithTag ("Capsule");
		foreach (GameObject g in ship) {
			g.GetComponent<CapsuleScript>().GoToNextLevel();
		}
		Destroy(gameObject);
	}
}
