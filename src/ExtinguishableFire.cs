using UnityEngine;

public class ExtinguishableFire : MonoBehaviour {
	/// <summary>
	/// Puts the fire out: every particle system on this object and its children stops.
	/// </summary>
	public void Extinguish() {
		foreach (ParticleSystem ps in GetComponentsInChildren<ParticleSystem>()) {
			ps.Stop();
		}
	}
}
