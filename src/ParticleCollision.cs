/*
 * Calls Extinguish on every ExtinguishableFire that this object's particles hit.
 */
using System.Collections.Generic;
using UnityEngine;

public class ParticleCollision : MonoBehaviour {
	ParticleSystem m_ParticleSystem;
	List<ParticleCollisionEvent> m_CollisionEvents = new List<ParticleCollisionEvent>();

	void Start () {
		m_ParticleSystem = GetComponent<ParticleSystem>();
	}

	void OnParticleCollision(GameObject other)
	{
		// The reused list is filled and the count is returned, so only that many entries are read.
		int numCollisionEvents = m_ParticleSystem.GetCollisionEvents(other, m_CollisionEvents);
		int i = 0;
		while (i < numCollisionEvents) {
			ExtinguishableFire eFire = m_CollisionEvents [i].colliderComponent.GetComponent<ExtinguishableFire> ();
			// Colliders without an ExtinguishableFire are skipped.
			if (eFire != null) {
				eFire.Extinguish ();
			}
			i++;
		}
	}
}
