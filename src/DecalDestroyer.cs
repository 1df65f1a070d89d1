using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DecalDestroyer : MonoBehaviour {
  // Object lifetime
  public float lifeTime=5.0f;

  /// <summary>
  /// Runs as a coroutine, destroying the object lifeTime seconds after Start.
  /// </summary>
  IEnumerator Start() {
    // Wait for lifeTime
    yield return new WaitForSeconds(lifeTime);
    // Destroy!
    Destroy(gameObject);
  }
}
