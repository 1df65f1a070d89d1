/*
 * Start caches the parent's CustomizablePowerUp. When a collider tagged Player enters, it
 * registers that power-up with the PowerUpManager singleton, plays any pick-up sound here, and
 * destroys the parent.
 */
using UnityEngine;

public class TakeablePowerUp : MonoBehaviour {
	
	private CustomizablePowerUp customPowerUp;
	
	// Use this for initialization
	void Start () {
		customPowerUp = transform.parent.gameObject.GetComponent<CustomizablePowerUp>();
	}
	
	void OnTriggerEnter(Collider collider) 
	{
		if (collider.tag == "Player") 
		{
			Singleton<PowerUpManager>.Instance.Add(customPowerUp);
			if (customPowerUp.pickUpSound != null) 
			{
				AudioSource.PlayClipAtPoint(customPowerUp.pickUpSound, transform.position);
			}
			Destroy(transform.parent.gameObject);
		}
	}
}
