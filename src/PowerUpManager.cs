using System.Collections.Generic;
using UnityEngine;

public class PowerUpManager : MonoBehaviour {
	public List<CustomizablePowerUp> powerUps = new List<CustomizablePowerUp>();

	/// <summary>
	/// Keeps a taken power-up.
	/// </summary>
	public void Add(CustomizablePowerUp powerUp) {
		powerUps.Add(powerUp);
	}
}
