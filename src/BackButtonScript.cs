using UnityEngine;

/// <summary>
/// Returns to the menu scene on a click or on the B key.
/// </summary>
public class BackButtonScript : MonoBehaviour {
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
		if (Input.GetKeyDown (KeyCode.B)) {
			gameObject.renderer.material.color = colorClicked;
			Application.LoadLevel("menu");
		} 

	}
	void  OnMouseEnter (){
	}
	void  OnMouseExit (){
		// This restores the colour read in Start, undoing any clicked tint.
		gameObject.renderer.material.color = originalColor;
	}
	void  OnMouseDown () {
	}
	void  OnMouseUpAsButton () {
		gameObject.renderer.material.color = colorClicked;
		Application.LoadLevel("menu");
	}

}
