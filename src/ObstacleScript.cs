using UnityEngine;

public class ObstacleScript : MonoBehaviour {
	public Sprite obstacleSpriteA;
	public Sprite obstacleSpriteB;
	public Sprite obstacleSpriteC;
	private Sprite[] obstacleSprites;

	// Use this for initialization
	void Start () {
		// Random.Range with ints excludes the max, so each of the 3 sprites can be chosen.
		obstacleSprites = new Sprite[3];
		obstacleSprites[0] = obstacleSpriteA;
		obstacleSprites[1] = obstacleSpriteB;
		obstacleSprites[2] = obstacleSpriteC;
		
		gameObject.GetComponent<SpriteRenderer> ().sprite = obstacleSprites [Random.Range (0, obstacleSprites.Length)];
		// The collider is added after the sprite is chosen so its shape fits that sprite.
		gameObject.AddComponent<PolygonCollider2D> ();
		
		Vector3 obstacleSize = Vector3.one;
		obstacleSize.x = Random.Range (0.8f, 1.2f); // 80% - 120% scale of prefab size
		obstacleSize.y = Random.Range (0.8f, 1.6f); // 80% - 160% scale of prefab size
		// x and y are scaled on their own, so shapes may stretch unevenly.
		gameObject.transform.localScale = obstacleSize;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
