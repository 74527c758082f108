/*
 * Pushes rigidbodies hit by this object's particle system, adding a force of each collision
 * event's velocity times 10.
 */
using System;
using UnityEngine;

[Serializable]
public class LitterbugCollideB : MonoBehaviour
{
	private ParticleSystem.CollisionEvent[] collisionEvents = new ParticleSystem.CollisionEvent[16];
	public void OnParticleCollision(GameObject other)
	{
		int numCollisionEvents = particleSystem.safeCollisionEventSize;
		// The buffer grows to the reported size so no events are dropped.
		if(collisionEvents.Length < numCollisionEvents)
		{
			collisionEvents = new ParticleSystem.CollisionEvent[numCollisionEvents];
		}
		int numCollisions = particleSystem.GetCollisionEvents(other, collisionEvents);
		int i = 0;
		while(i < numCollisions)
		{
			if(other.rigidbody)
			{
				Vector3 pos = collisionEvents[i].intersection;
				Vector3 force = collisionEvents[i].velocity * 10;
				other.rigidbody.AddForce(force);
			}
			i += 1;
		}
	}
}
