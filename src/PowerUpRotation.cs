/*
 * Spins the object about its local Z axis at rotationSpeed degrees per second, negated when
 * reverse is set; the setters take effect next frame.
 */
using UnityEngine;

public class PowerUpRotation : MonoBehaviour {
	public float rotationSpeed = 99;
	public bool reverse;

	void Update () {
		if (reverse) {
			transform.Rotate(new Vector3(0, 0, -1) * Time.deltaTime * rotationSpeed);
		} else {
			transform.Rotate(new Vector3(0, 0, 1) * Time.deltaTime * rotationSpeed);
		}
	}

	public void SetRotationSpeed(float speed){
		rotationSpeed = speed;
	}
	public void SetReverse(bool reverse){
		this.reverse = reverse;
	}
}
