/*
 * Shows the player the control instructions that match the device. On Start it gives this object's
 * SpriteRenderer the touch sprite on Android, iPhone and BlackBerry 10 players, and the keyboard
 * sprite on every other platform.
 */
using UnityEngine;

public class ControlInstructionsScript : MonoBehaviour {

	public Sprite touchControlSprite;
	public Sprite keyboardControlSprite;
	private SpriteRenderer platformControlSpriteRenderer;
	// Use this for initialization
	void Start () {
		// The SpriteRenderer must sit on this same object, because each branch below writes to it.
		platformControlSpriteRenderer = gameObject.GetComponent<SpriteRenderer>();

		if (Application.platform == RuntimePlatform.Android || 
		    Application.platform == RuntimePlatform.IPhonePlayer ||
		    Application.platform == RuntimePlatform.BB10Player) {
			platformControlSpriteRenderer.sprite = touchControlSprite;
		} else if(Application.platform == RuntimePlatform.WindowsPlayer ||
		          Application.platform == RuntimePlatform.OSXPlayer){
			platformControlSpriteRenderer.sprite = keyboardControlSprite;
		} else {
			// default keyboard
			platformControlSpriteRenderer.sprite = keyboardControlSprite;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
