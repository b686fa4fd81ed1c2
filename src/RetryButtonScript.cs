using UnityEngine;

/// <summary>
/// Reloads the game scene on a click or on the R key.
/// </summary>
public class RetryButtonScript : MonoBehaviour {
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
		if (Input.GetKeyDown (KeyCode.R)) {
			gameObject.renderer.material.color = colorClicked;
			// The scene name must match a scene in the build settings.
			Application.LoadLevel("game");
		} 

	}
	void  OnMouseEnter (){
	}
	void  OnMouseExit (){
		// This restores the colour that was read at Start.
		gameObject.renderer.material.color = originalColor;
	}
	void  OnMouseDown () {
	}
	void  OnMouseUpAsButton () {
		gameObject.renderer.material.color = colorClicked;
		Application.LoadLevel("game");
	}
}
