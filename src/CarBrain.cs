/*
 * Every half second of physics time, checks whether this object has fallen below y=8. If it has,
 * the object returns to its parent's local origin, toggles its Rigidbody kinematic flag and
 * deactivates its parent.
 */
using UnityEngine;

public class CarBrain : MonoBehaviour {
	private float counter = 0f;
	private float period = 0.5f;
	// Use this for initialization
	void Start () {
		
	}
	
	void FixedUpdate () {
		counter += Time.deltaTime;
		if (counter > period) {
			counter = 0f;
			if(transform.position.y < 8f) {
				if(transform.parent.gameObject.activeInHierarchy) {
					transform.position = new Vector3 (0f, 10.2f, 0f);
					transform.localPosition = new Vector3 (0f, 0f, 0f);
					transform.localRotation = Quaternion.identity;
				}
				GetComponent<Rigidbody>().isKinematic = true;
				GetComponent<Rigidbody>().isKinematic = false;
				transform.parent.gameObject.SetActive (false);
			}
			if (transform.parent.gameObject.activeInHierarchy) {
				GetComponent<Rigidbody>().isKinematic = false;
			}
		}
	}
}
