using UnityEngine;

/// <summary>
/// Opens the instructions scene on a click or on the H key.
/// </summary>
public class HowToPlayButtonScript : MonoBehaviour {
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
		if (Input.GetKeyDown (KeyCode.H)) {
			gameObject.renderer.material.color = colorClicked;
			Application.LoadLevel("instructions");
		} 
		
	}
	void  OnMouseEnter (){
	}
	void  OnMouseExit (){
		// Only leaving with the mouse resets the colour; hovering does not tint.
		gameObject.renderer.material.color = originalColor;
	}
	void  OnMouseDown () {
	}
	void  OnMouseUpAsButton () {
		gameObject.renderer.material.color = colorClicked;
		Application.LoadLevel("instructions");
	}
}
