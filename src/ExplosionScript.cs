using UnityEngine;

public class ExplosionScript : MonoBehaviour {
	private SpriteRenderer spriteRenderer;
	private Color startColor;

	private Vector3 startScale = Vector3.zero;
	private Vector3 endScale = Vector3.zero;
	private Color endColor;
	private float elapsedTime;
	public float lifetime = 1;
	private AudioSource myAudioSource;
	public AudioClip sfxExplosion;
	// Use this for initialization
	void Start () {
		// Each explosion adds its own AudioSource, so the sound plays for this instance only and
		// ends when the object is destroyed.
		gameObject.AddComponent<AudioSource> ();
		myAudioSource = gameObject.GetComponent<AudioSource> ();
		spriteRenderer = gameObject.GetComponent<SpriteRenderer>();
		if (!spriteRenderer) {
			Debug.LogError ("ExplosionScript: Cannot find SpriteRenderer!");
		}
		startColor = new Color (1, 1, 1, 1);
		endColor = new Color (1, 1, 1, 0.25f);
		spriteRenderer.material.SetColor ("_Color", startColor);

		startScale = new Vector3 (0.1f, 0.1f, 1.0f);
		endScale = new Vector3 (5.0f, 5.0f, 1.0f);
		transform.localScale = startScale;

		elapsedTime = 0;

		myAudioSource.clip = sfxExplosion;
		myAudioSource.Play ();
	}
	
	// Update is called once per frame
	void Update () {
		// Each explosion fades by the time since it started, not by the game's clock.
		spriteRenderer.material.color = Color.Lerp (startColor, endColor, elapsedTime);
		// This eases toward endScale by a share of the remaining gap each frame, so it slows as it
		// grows and never quite reaches 5.
		transform.localScale = Vector3.Lerp (transform.localScale, endScale, Time.deltaTime);
		elapsedTime += Time.deltaTime;
		// The object is removed once lifetime has passed.
		if (elapsedTime > lifetime) {
			Destroy (gameObject);
		}
	}




}
