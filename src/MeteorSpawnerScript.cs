/*
 * Keeps meteorCount meteors alive inside this object's box collider area. Start fills a slot
 * array, and each Update refills any slot whose meteor is gone or has flagged itself for deletion,
 * aiming the new meteor with relativeCameraDirection.
 */
using UnityEngine;

public class MeteorSpawnerScript : MonoBehaviour {
	public MyConstants.Directions relativeCameraDirection;
	public int meteorCount;
	private GameObject[] myMeteors;
	public GameObject meteor;
	BoxCollider2D myBoxCollider2D;
	private Vector2 spawnPosition = Vector2.zero;

	// Use this for initialization
	void Start () {
		myBoxCollider2D = gameObject.GetComponent<BoxCollider2D>();

		populateMeteors ();
	}
	
	// Update is called once per frame
	void Update () {
		for (int i = 0; i < meteorCount; i++) {
			// A destroyed object tests false here, so a meteor that was destroyed by a collision
			// is also replaced.
			if(myMeteors[i]){
				if(myMeteors[i].GetComponent<MeteorScript>().shouldDeleteFromScene()){
					Destroy(myMeteors[i]);
					addMeteor(i);
				}
			} else {
				addMeteor(i);
			}
		}
	}

	private void populateMeteors(){
		myMeteors = new GameObject[meteorCount];
		for (int i = 0; i < meteorCount; i++) {
			addMeteor(i);
		}
	}
	private void destroyAllMeteors(){
		for (int i = 0; i < meteorCount; i++) {
			if(myMeteors[i] != null){
				Destroy(myMeteors[i]);
			}
		}
	}
	/// <summary>
	/// Clears all meteors and reallocates the array so that the number of slots matches newCount.
	/// </summary>
	public void setNewMeteorCount(int newCount){
		destroyAllMeteors ();
		meteorCount = newCount;
		populateMeteors ();
	}
	private void addMeteor(int position){
		// Spawn points are spread evenly over the collider size centered on this transform. A size
		// of 4 by 2 at (10, 0) gives x from 8 to 12 and y from −1 to 1.
		spawnPosition.x = transform.position.x + Random.Range(-myBoxCollider2D.size.x/2, myBoxCollider2D.size.x/2);
		spawnPosition.y = transform.position.y + Random.Range(-myBoxCollider2D.size.y/2, myBoxCollider2D.size.y/2);
		myMeteors [position] = Instantiate(meteor, spawnPosition, Quaternion.identity) as GameObject;
		myMeteors[position].GetComponent<MeteorScript>().changeDirection(relativeCameraDirection);
	}
}
