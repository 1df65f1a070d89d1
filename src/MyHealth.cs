using UnityEngine;

public class MyHealth : MonoBehaviour {
	public bool isCop;
	public int health = 100;
	public int originalHealth = 100;
	public GameObject mainCar;

	/// <summary>
	/// Repeats every 2 seconds while enabled.
	/// </summary>
	void OnEnable() {
		InvokeRepeating("CheckDistance", 2.0f, 2.0f);
	}

	/// <summary>
	/// The car is released to the pool once mainCar is more than 120 units past it, as buildings are.
	/// </summary>
	private void CheckDistance() {
		if (transform.position.z + 120f < mainCar.transform.position.z) {
			gameObject.SetActive(false);
		}
	}

	void OnDisable() {
		// Stops the repeat so enabling again doesn't stack a second schedule.
		CancelInvoke();
	}
}
