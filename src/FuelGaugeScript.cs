/*
 * Draws a fuel bar. Start spawns the indicator prefab at the gauge and fills it, and setFuelLevel
 * then resizes and recolors that one instance.
 */
using UnityEngine;

public class FuelGaugeScript : MonoBehaviour {
	private SpriteRenderer mySpriteRenderer;
	public GameObject fuelLevelIndicator;
	private GameObject myFuelLevelIndicator;
	private Vector3 fuelLevelVector = Vector3.one;
	public float scaleFactor = 2;

	// Use this for initialization
	void Start () {
		myFuelLevelIndicator = Instantiate(fuelLevelIndicator, transform.position, transform.rotation) as GameObject;
		setFuelLevel (1);
	}
	/// <summary>
	/// A level of 0.5 with scaleFactor 2 gives scale (1, 2, 2) and a color halfway from red to
	/// green. Values outside 0 to 1 are ignored.
	/// </summary>
	public void setFuelLevel(float fuelLevel){
		if (fuelLevel >= 0 && fuelLevel <= 1) {
			fuelLevelVector.x = fuelLevel;
			myFuelLevelIndicator.gameObject.GetComponent<SpriteRenderer>().transform.localScale = fuelLevelVector * scaleFactor;
			myFuelLevelIndicator.gameObject.renderer.material.color = Color.Lerp(Color.red,Color.green,fuelLevel);
		}
	}
}
