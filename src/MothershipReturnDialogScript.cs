/*
 * Shows a dialog sprite at full white and unit scale, then removes it once lifetime seconds have
 * passed since Start.
 */
using UnityEngine;

public class MothershipReturnDialogScript : MonoBehaviour {
	private SpriteRenderer spriteRenderer;
	private Color startColor;
	
	private Vector3 startScale = Vector3.zero;
	private Vector3 endScale = Vector3.zero;
	private Color endColor;
	private float elapsedTime;
	public float lifetime = 1;

	// Use this for initialization
	void Start () {
		spriteRenderer = gameObject.GetComponent<SpriteRenderer>();

		startColor = new Color (1, 1, 1, 1);
		endColor = new Color (1, 1, 1, 1);
		spriteRenderer.material.SetColor ("_Color", startColor);
		
		startScale = new Vector3 (1.0f, 1.0f, 1.0f);
		endScale = new Vector3 (1.0f, 1.0f, 1.0f);
		transform.localScale = startScale;
		
		elapsedTime = 0;
	}
	
	// Update is called once per frame
	void Update () {
		spriteRenderer.material.color = Color.Lerp (startColor, endColor, Time.time);
		transform.localScale = Vector3.Lerp (transform.localScale, endScale, Time.deltaTime);
		// With lifetime 1, the object is destroyed on the first frame after one second of
		// accumulated deltaTime.
		elapsedTime += Time.deltaTime;
		if (elapsedTime > lifetime) {
			Destroy (gameObject);
		}
	}
}
