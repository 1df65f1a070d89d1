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

	private void CheckDistance() {
	}

	void OnDisable() {
		// Stops the repeat so enabling again doesn't stack a second schedule.
		CancelInvoke();
	}
}
