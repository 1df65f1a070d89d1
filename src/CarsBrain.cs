using UnityEngine;
public class CarsBrain : MonoBehaviour {
	float speed;

	Rigidbody rb;
	public GameObject rearWheel;
	public GameObject frontWheel;
	// Use this for initialization
	void Start () {
		rb = GetComponent<Rigidbody> ();
	}

	// Update is called once per frame
	void Update () {
		// Forward speed is taken along world -Z, so motion toward -Z reads as positive.
		speed = -rb.velocity.z;
	}
}
