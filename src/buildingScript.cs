/*
 * Deactivates this object once car is more than 120 units past it in z.
 */
using UnityEngine;

public class buildingScript : MonoBehaviour {
	public GameObject car;
	
	void FixedUpdate () {
		if(gameObject.activeInHierarchy) {
			if (transform.position.z + 120f < car.transform.position.z) {
				gameObject.SetActive (false);
			}
		}
	}
}
