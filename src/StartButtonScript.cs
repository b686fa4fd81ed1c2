using UnityEngine;

/// <summary>
/// Loads the scene named in level, or quits when level is empty.
/// </summary>
public class StartButtonScript : MonoBehaviour {


	// original color should equal material color setting
	private Color originalColor;
	// adjust clicked color below
	private Color colorClicked = new Color(0.49f, 0.85f, 1);
	// set this string up in its own scripts
	public string level;
	// Use this for initialization
	void Start () {
		originalColor = gameObject.renderer.material.color;
	}
	
	// Update is called once per frame
	void Update () {
		// The S key follows the same path as a click.
		if (Input.GetKeyDown (KeyCode.S)) {
			gameObject.renderer.material.color = colorClicked;

			// An empty level string means quit; if level is null, reading Length throws.
			if(level.Length > 0){
				Application.LoadLevel(level);
			} else {
				Application.Quit ();
			}
				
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
		// Keep this branch the same as the keyboard one in Update.
		if(level.Length > 0){
			Application.LoadLevel(level);
		} else {
			Application.Quit ();
		}
	}
}
