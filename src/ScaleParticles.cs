using UnityEngine;

/// <summary>
/// Runs in the editor as well, so the particle size follows scale changes while editing.
/// </summary>
[ExecuteInEditMode]
public class ScaleParticles : MonoBehaviour {
	// Update is called once per frame
	void Update () {
		// A uniform scale of 1 gives a size of about 1.73, the length of (1, 1, 1).
		GetComponent<ParticleSystem>().startSize = transform.lossyScale.magnitude;
	}
}
