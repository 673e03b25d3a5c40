/*
 * One Reticle is kept per enemy under ReticlesParent; they are created on enable and destroyed on
 * disable, and this class decides which one is the target. When there is no target, Update picks
 * the on-screen reticle nearest the player. Tab or D cycles to another target, a target that
 * leaves the screen goes back to Tracked, and a lock starts once the target's enemy is within
 * minTargetDistance. getTargetTransform reports the enemy only after the lock animation has
 * finished.
 */
using System;
using UnityEngine;

[Serializable]
public class ReticleManager : MonoBehaviour
{
	public GameObject ReticlePref;

	public GameObject ReticlesParent;

	public Transform player;

	public float minTargetDistance = 4000f;

	public Texture2D None;

	public Reticle target;

	public virtual void OnEnable()
	{
		GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
		for (int i = 0; i < enemies.Length; i++)
		{
			GameObject reticleObject = (GameObject)Instantiate(ReticlePref, transform.position, transform.rotation);
			reticleObject.transform.parent = ReticlesParent.transform;
			Reticle reticle = (Reticle)reticleObject.GetComponent(typeof(Reticle));
			reticle.setParent(enemies[i].transform);
		}
	}

	public virtual void OnDisable()
	{
		if (ReticlesParent)
		{
			foreach (Transform child in ReticlesParent.transform)
			{
				Destroy(child.gameObject);
			}
		}
	}

	public virtual void Start()
	{
		player = GameObject.FindWithTag("Player").transform;
	}

	public virtual void Update()
	{
		// A reticle destroys itself when its enemy object is destroyed, and the destroyed
		// component then compares equal to null, so a new target gets picked.
		if (target == null)
		{
			checkTargets();
		}
		if (target)
		{
			if ((Input.GetKeyDown("tab") || Input.GetKeyDown("d")) && target)
			{
				changeTarget();
			}
			if (OutOfScreen(target.getCamPosition()))
			{
				target.recetLocker();
			}
			// SetLocker ignores this call while the animation runs, so calling it every frame does
			// not restart the animation.
			if (!(target.getLockerState() == "Locked") && !OutOfScreen(target.getCamPosition()))
			{
				Vector3 toTarget = target.getParent().position - player.position;
				float distance = toTarget.magnitude;
				if (!(distance >= minTargetDistance))
				{
					target.SetLocker("Locked");
				}
			}
		}
	}

	public virtual void addReticle(GameObject enemy)
	{
		GameObject reticleObject = (GameObject)Instantiate(ReticlePref, transform.position, transform.rotation);
		reticleObject.transform.parent = ReticlesParent.transform;
		Reticle reticle = (Reticle)reticleObject.GetComponent(typeof(Reticle));
		reticle.setParent(enemy.transform);
	}

	public virtual void SetGuiTexture(Transform Enemy, Texture2D texture)
	{
		Component[] components = ReticlesParent.GetComponentsInChildren(typeof(Reticle));
		foreach (Reticle reticle in components)
		{
			if (reticle.getParent() == Enemy)
			{
				reticle.SetGuiTexture(texture);
			}
		}
	}

	public virtual Transform getTargetTransform()
	{
		Transform result = null;
		if (!(target == null) && target.getLockerState() == "Locked")
		{
			result = target.getParent();
		}
		return result;
	}

	public virtual void checkTargets()
	{
		Component[] componentsInChildren = ReticlesParent.GetComponentsInChildren(typeof(Reticle));
		Reticle reticle = null;
		// The comparison uses squared distances, so this starting bound accepts enemies closer
		// than 100000 units. changeTarget's bound of 1000000000 accepts only enemies closer than
		// about 31623 units.
		float nearestSqrDistance = 10000000000L;
		foreach (Reticle candidate in componentsInChildren)
		{
			// A reticle whose enemy is gone reports a z of -1 from getCamPosition, so it is
			// skipped here before getParent is used.
			if (!(target == candidate) && !OutOfScreen(candidate.getCamPosition()))
			{
				float sqrDistance = (candidate.getParent().position - player.position).sqrMagnitude;
				if (!(sqrDistance >= nearestSqrDistance))
				{
					reticle = candidate;
					nearestSqrDistance = sqrDistance;
				}
			}
		}
		if (reticle)
		{
			target = reticle;
			target.SetLocker("Tracked");
		}
	}

	public virtual void checkTargets2()
	{
		if (ReticlesParent)
		{
			Component[] componentsInChildren = ReticlesParent.GetComponentsInChildren(typeof(Reticle));
			foreach (Reticle reticle in componentsInChildren)
			{
				// Once target is set this test fails, so the first reticle in range is kept. Range
				// is measured from the main camera rather than the player, and the locker state is
				// left unchanged.
				if (reticle.getParent() != null && target == null)
				{
					Vector3 toReticle = reticle.getParent().position - Camera.main.transform.position;
					float distance = toReticle.magnitude;
					if (!(distance >= minTargetDistance))
					{
						target = reticle;
					}
				}
			}
		}
	}

	public virtual void changeTarget()
	{
		Component[] componentsInChildren = ReticlesParent.GetComponentsInChildren(typeof(Reticle));
		Reticle reticle = null;
		float nearestSqrDistance = 1000000000f;
		foreach (Reticle candidate in componentsInChildren)
		{
			if (!(target == candidate) && !OutOfScreen(candidate.getCamPosition()))
			{
				float sqrDistance = (candidate.getParent().position - player.position).sqrMagnitude;
				if (!(sqrDistance >= nearestSqrDistance))
				{
					reticle = candidate;
					nearestSqrDistance = sqrDistance;
				}
			}
		}
		if (reticle)
		{
			// The old target goes back to Normal only when another candidate exists. If there is
			// none, Tab leaves the current target as it is.
			target.SetLocker("Normal");
			target = reticle;
			target.SetLocker("Tracked");
		}
	}

	public virtual bool OutOfScreen(Vector3 thisTransform)
	{
		bool result = false;
		// This expects viewport coordinates. A point is on screen when x and y are between 0 and 1
		// and z is not negative, and the edges themselves count as on screen.
		if (!(thisTransform.x >= 0))
		{
			result = true;
		}
		if (!(thisTransform.x <= 1))
		{
			result = true;
		}
		if (!(thisTransform.y <= 1))
		{
			result = true;
		}
		if (!(thisTransform.y >= 0))
		{
			result = true;
		}
		if (!(thisTransform.z >= 0))
		{
			result = true;
		}
		return result;
	}
}
