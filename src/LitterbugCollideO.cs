using System;
using UnityEngine;

[Serializable]
public class LitterbugCollideO : MonoBehaviour
{
	public Transform ore_frag;
	private ParticleSystem.CollisionEvent[] collisionEvents = new ParticleSystem.CollisionEvent[16];
	public void OnParticleCollision(GameObject other)
	{
		ParticleSystem particleEffect = null;
		// The script sits on the ore, so the particle system comes from the other object, and
		// events are filtered to this ore.
		particleEffect = ((ParticleSystem)other.GetComponent(typeof(ParticleSystem)));
		int numCollisionEvents = particleEffect.safeCollisionEventSize;
		if(collisionEvents.Length < numCollisionEvents)
		{
			collisionEvents = new ParticleSystem.CollisionEvent[numCollisionEvents];
		}
		int numCollisions = particleEffect.GetCollisionEvents(gameObject, collisionEvents);
		int i = 0;
		while(i < numCollisions)
		{
			// Destroy only takes effect at the end of the frame, so the loop stops at the first
			// event to spawn one fragment.
			if(gameObject.rigidbody)
			{
				UnityEngine.Object.Instantiate(ore_frag, transform.position, Quaternion.identity);
				UnityEngine.Object.Destroy(gameObject);
				break;
			}
			i += 1;
		}
	}
}
