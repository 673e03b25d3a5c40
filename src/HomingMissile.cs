/*
 * The missile chooses one enemy when it spawns and steers toward it with a capped sideways force
 * on each physics step. It stops when it collides or when timeOut seconds pass. Both endings run
 * Kill, which stops the child particle emitter and detaches the children before destroying the
 * missile.
 */
using System;
using UnityEngine;

[Serializable]
[RequireComponent(typeof(Rigidbody))]
public class HomingMissile : MonoBehaviour
{
	public GameObject explosion;

	public float timeOut = 3f;

	public float maxTargetDistance = 1000f;

	public int maxCorneringForce = 100;

	public GameObject target;

	public virtual void Start()
	{
		Invoke("Kill", timeOut);
		float bestScore = -1f;
		int i = 0;
		GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
		for (int length = enemies.Length; i < length; i++)
		{
			Vector3 toEnemy = enemies[i].transform.position - transform.position;
			float distance = toEnemy.magnitude;
			if (distance > 5)
			{
				// Facing matters as much as distance. An enemy straight ahead at 500 units scores
				// 1 - 0.5 = 0.5, and one at 90 degrees and 100 units scores -0.1. A score at or
				// below the starting -1, such as any enemy behind, is never chosen.
				float score = Vector3.Dot(toEnemy.normalized, transform.forward) - distance / maxTargetDistance;
				if (score > bestScore)
				{
					target = enemies[i];
					bestScore = score;
				}
			}
		}
	}

	public virtual void OnCollisionEnter(Collision collision)
	{
		ContactPoint contactPoint = collision.contacts[0];
		Quaternion rotation = Quaternion.FromToRotation(Vector3.up, contactPoint.normal);
		Instantiate(explosion, contactPoint.point, rotation);
		Kill();
	}

	public virtual void Kill()
	{
		ParticleEmitter particleEmitter = (ParticleEmitter)GetComponentInChildren(typeof(ParticleEmitter));
		if (particleEmitter)
		{
			particleEmitter.emit = false;
		}
		transform.DetachChildren();
		Destroy(gameObject);
	}

	public virtual void FixedUpdate()
	{
		if (target)
		{
			Vector3 heading = rigidbody.velocity.normalized;
			Vector3 toTarget = target.transform.position - transform.position;
			// Only the part of toTarget across the current heading is kept, so the force turns the
			// missile instead of speeding it up.
			Vector3 steering = toTarget - heading * Vector3.Dot(heading, toTarget);
			if (steering.magnitude > maxCorneringForce)
			{
				steering = steering.normalized * maxCorneringForce;
			}
			rigidbody.AddForce(steering);
		}
	}
}
