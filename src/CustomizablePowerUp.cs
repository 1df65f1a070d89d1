using UnityEngine;

/// <summary>
/// Power-up data, on the parent of the TakeablePowerUp trigger.
/// </summary>
public class CustomizablePowerUp : MonoBehaviour {
	public AudioClip pickUpSound;
}
