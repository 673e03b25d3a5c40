/*
 * Steers a homing projectile at the Player-tagged object, which Update finds again every frame.
 * Start doubles the launch velocity after 0.5 s and schedules Kill after timeOut seconds. A
 * collision spawns the explosion at the first contact and kills the missile early.
 */
using System;
using UnityEngine;

[Serializable]
[RequireComponent(typeof(Rigidbody))]
public class MisilPerseguidor : MonoBehaviour
{
	public virtual void Awake()
	{
	}

	public MisilPerseguidor()
	{
		timeOut = 10f;
		Rage = 50f;
		maxTargetDistance = 1000f;
		maxCorneringForce = 100;
	}

	public virtual void Update()
	{
		GameObject player = GameObject.FindWithTag("Player");
		if (player)
		{
			target = player.transform;
		}
	}

	public virtual void Start()
	{
		Invoke("MultiplyVelocity", 0.5f);
		Invoke("Kill", timeOut);
	}

	public virtual void MultiplyVelocity()
	{
		rigidbody.velocity = rigidbody.velocity * 2;
	}

	public virtual void OnCollisionEnter(Collision collision)
	{
		ContactPoint contactPoint = collision.contacts[0];
		Quaternion quaternion = Quaternion.FromToRotation(Vector3.up, contactPoint.normal);
		Instantiate(explosion, contactPoint.point, quaternion);
		Kill();
	}

	public virtual void Kill()
	{
		// Stops the first child emitter, if there is one, detaches all children and destroys the
		// missile.
		ParticleEmitter particleEmitter = (ParticleEmitter)GetComponentInChildren(typeof(ParticleEmitter));
		if (particleEmitter)
		{
			particleEmitter.emit = false;
		}
		transform.DetachChildren();
		Destroy(gameObject);
	}

	public virtual void AreaDamageEnemies(Vector3 location, float radius, float damage)
	{
		Collider[] source = Physics.OverlapSphere(location, radius);
		foreach (Collider item in source)
		{
			DamageReceiver_SP damageReceiver_SP = (DamageReceiver_SP)item.GetComponent(typeof(DamageReceiver_SP));
			if (damageReceiver_SP != null)
			{
				Vector3 offset = location - item.transform.position;
				float distance = offset.magnitude;
				// Damage falls off linearly with distance to the transform: with radius 10, a
				// receiver 4 units away takes damage × 0.6. Max clamps receivers whose centre lies
				// outside the radius to 0.
				float falloff = Mathf.Max(0, 1 - distance / radius);
				damageReceiver_SP.ApplyDamage(damage * falloff);
			}
		}
	}

	public virtual void FixedUpdate()
	{
		if (target)
		{
			Vector3 toTarget = target.position - transform.position;
			Vector3 chaseVelocity = toTarget.normalized * 1000;
			// Slerp clamps t to 1, so with a 0.02 s step (50 × 0.02 = 1) the missile snaps to face
			// the target.
			transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(toTarget), 50 * Time.deltaTime);
			// While a target exists, this replaces any velocity, including the doubling from
			// MultiplyVelocity.
			rigidbody.velocity = chaseVelocity;
			if (Vector3.Distance(transform.position, target.position) < 30)
			{
				// Update sets the target again on the next frame while the player exists, so this
				// only pauses steering until then.
				target = null;
			}
		}
	}

	public GameObject explosion;

	public float timeOut;

	public float Rage;

	public float maxTargetDistance;

	public int maxCorneringForce;

	private Transform target;
}
