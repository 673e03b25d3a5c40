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
		// Kill runs after timeOut seconds whether or not anything is hit.
		Invoke("Kill", timeOut);
		float num = -1f;
		int num2 = 0;
		GameObject[] array = GameObject.FindGameObjectsWithTag("Enemy");
		for (int length = array.Length; num2 < length; num2 = checked(num2 + 1))
		{
			Vector3 vector = array[num2].transform.position - ((Component)this).transform.position;
			float num3 = vector.magnitude;
			// Enemies within 5 units are never chosen.
			if (num3 > 5)
			{
				// Score is alignment (-1..1) minus distance / maxTargetDistance. Dead ahead at 500
				// with a max of 1000 gives 1 - 0.5 = 0.5. Starting from -1, any enemy scoring -1
				// or lower is never picked.
				float num4 = Vector3.Dot(vector.normalized, ((Component)this).transform.forward) - num3 / maxTargetDistance;
				if (num4 > num)
				{
					target = array[num2];
					num = num4;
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
		ParticleEmitter particleEmitter = (ParticleEmitter)((Component)this).GetComponentInChildren(typeof(ParticleEmitter));
		if ((UnityEngine.Object)particleEmitter)
		{
			particleEmitter.emit = false;
		}
		((Component)this).transform.DetachChildren();
		Destroy(((Component)this).gameObject);
	}

	public virtual void FixedUpdate()
	{
		if ((UnityEngine.Object)target)
		{
			Vector3 normalized = ((Component)this).rigidbody.velocity.normalized;
			Vector3 vector = target.transform.position - ((Component)this).transform.position;
			// Keeps only the part of the target offset that is perpendicular to the velocity, so
			// the force turns the missile without changing its speed. It is capped at
			// maxCorneringForce.
			Vector3 vector2 = vector - normalized * Vector3.Dot(normalized, vector);
			if (vector2.magnitude > maxCorneringForce)
			{
				vector2 = vector2.normalized * maxCorneringForce;
			}
			((Component)this).rigidbody.AddForce(vector2);
		}
	}
}
