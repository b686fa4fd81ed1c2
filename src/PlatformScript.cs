using UnityEngine;

/// <summary>
/// A landing pad that holds one scientist until the craft picks them up.
/// </summary>
public class PlatformScript : MonoBehaviour {
	private bool rescued;
	public Sprite spriteRescued;
	public Sprite spriteNotRescued;
	private SpriteRenderer mySpriteRenderer;
	public GameObject scientist;
	private GameObject myScientist;
	private Vector3 scientistPosition = Vector3.zero;
	private Vector3 scientistPositionMovedToShip = Vector3.zero;
	private bool moveScientist = false;

	// Use this for initialization
	void Start () {
		mySpriteRenderer = gameObject.GetComponent<SpriteRenderer>();
		scientistPosition = transform.position;
		// The scientist stands 0.39 units to the right of the platform and 0.25 units above it.
		scientistPosition.x += 0.39f;
		scientistPosition.y += 0.25f;
		scientistPositionMovedToShip = transform.position;
		scientistPositionMovedToShip.y += 0.35f;
		myScientist = Instantiate(scientist, scientistPosition, transform.rotation) as GameObject;
	}
	
	// Update is called once per frame
	void Update () {
		if (moveScientist) {
			// The scientist closes four times deltaTime of the gap each frame and slows on approach
			// without ever arriving; rescue ends this.
			myScientist.transform.position = Vector3.Lerp (myScientist.transform.position, scientistPositionMovedToShip, Time.deltaTime*4);
		}
	}

	public bool hasBeenRescued(){
		return rescued;
	}

	/// <summary>
	/// The flag is cleared before the scientist is destroyed, so Update stops touching the object.
	/// </summary>
	public void rescue(){
		moveScientist = false;
		rescued = true;
		mySpriteRenderer.sprite = spriteRescued;
		Destroy (myScientist);
	}

	/// <summary>
	/// The destination replaces the default position 0.35 units above the platform.
	/// </summary>
	public void startMovingScientist(Vector3 destination){
		scientistPositionMovedToShip = destination;
		moveScientist = true;
		myScientist.GetComponent<Animator>().SetBool("doWalk", true);
	}
}
