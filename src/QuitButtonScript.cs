using UnityEngine;

/// <summary>
/// Quits the application on a click or on the Q key.
/// </summary>
public class QuitButtonScript : MonoBehaviour {

	// original color should equal material color setting
	private Color originalColor;
	// adjust clicked color below
	private Color colorClicked = new Color(0.49f, 0.85f, 1);
	// Use this for initialization
	void Start () {
		originalColor = gameObject.renderer.material.color;
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown (KeyCode.Q)) {
			gameObject.renderer.material.color = colorClicked;
			// Application.Quit has no effect in the editor or on some players, so the tinted
			// colour may remain.
			Application.Quit();
		} 

	}
	void  OnMouseEnter (){
	}
	void  OnMouseExit (){
		gameObject.renderer.material.color = originalColor;
	}
	void  OnMouseDown () {
	}
	void  OnMouseUpAsButton () {
		gameObject.renderer.material.color = colorClicked;
		// A click runs the same quit path as the Q key.
		Application.Quit();
	}
}
