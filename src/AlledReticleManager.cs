/*
 * Manages one on-screen reticle for each object tagged Allied and picks one of them as the current
 * target. Reticles are created under ReticlesParent when the component is enabled and destroyed
 * when it is disabled. Each frame, if there is no target, the nearest on-screen reticle to the
 * player becomes "Tracked", and Tab switches the target. An on-screen target within
 * minTargetDistance is set to "Locked", and only then does getTargetTransform return the ally it
 * follows.
 */
using System;
using UnityEngine;

[Serializable]
public class AlledReticleManager : MonoBehaviour
{
	public virtual void Start()
	{
		// An object tagged Player must exist; every distance in Update, checkTargets and
		// changeTarget is measured from this transform.
		player = GameObject.FindWithTag("Player").transform;
	}

	public virtual void Update()
	{
		// Unity's null check also treats a destroyed reticle as null, so a lost target is replaced
		// in the same frame.
		if (target == null)
		{
			checkTargets();
		}
		if (target)
		{
			if (Input.GetKeyDown("tab") && target)
			{
				changeTarget();
			}
			// recetLocker is called every frame the target stays off screen, and the lock test
			// below is skipped for it.
			if (OutOfScreen(target.getCamPosition()))
			{
				target.recetLocker();
			}
			// Locking needs the target on screen. Here minTargetDistance is compared against the
			// plain distance, not its square, so the default 4000 means 4000 world units.
			if (target.getLockerState() != "Locked" && !OutOfScreen(target.getCamPosition()))
			{
				Transform parent = target.getParent();
				Vector3 v = parent.position - player.position;
				float magnitude = v.magnitude;
				if (magnitude < minTargetDistance)
				{
					target.SetLocker("Locked");
				}
			}
		}
	}

	public virtual void addReticle(GameObject ally)
	{
		// ReticlePref must carry a Reticle component, and parenting under ReticlesParent is what
		// lets every later scan find the reticle.
		GameObject reticleObject = (GameObject)UnityEngine.Object.Instantiate(ReticlePref, transform.position, transform.rotation);
		reticleObject.transform.parent = ReticlesParent.transform;
		Reticle reticle = (Reticle)reticleObject.GetComponent(typeof(Reticle));
		reticle.setParent(ally.transform);
	}

	public virtual void SetGuiTexture(Transform Enemy, Texture2D texture)
	{
		// Every reticle whose parent is Enemy gets the texture, so reticles that share a parent
		// all change.
		Component[] components = ReticlesParent.GetComponentsInChildren(typeof(Reticle));
		foreach (Component component in components)
		{
			Reticle reticle = (Reticle)component;
			if (reticle.getParent() == Enemy)
			{
				reticle.SetGuiTexture(texture);
			}
		}
	}

	public virtual Transform getTargetTransform()
	{
		Transform result;
		if (target == null)
		{
			result = null;
		}
		else if (target.getLockerState() == "Locked")
		{
			result = target.getParent();
		}
		else
		{
			result = null;
		}
		return result;
	}

	public virtual void checkTargets()
	{
		// The start value caps the search at a squared distance of 1e10, i.e. 100000 units: a
		// reticle 120000 units away (1.44e10) is never chosen, and target stays null so the search
		// repeats next frame.
		float nearestSqrDistance = 10000000000L;
		Reticle reticle = null;
		Component[] componentsInChildren = ReticlesParent.GetComponentsInChildren(typeof(Reticle));
		foreach (Component component in componentsInChildren)
		{
			Reticle candidate = (Reticle)component;
			if (target != candidate && !OutOfScreen(candidate.getCamPosition()))
			{
				Transform parent = candidate.getParent();
				float sqrMagnitude = (parent.position - player.position).sqrMagnitude;
				if (sqrMagnitude < nearestSqrDistance)
				{
					reticle = candidate;
					nearestSqrDistance = sqrMagnitude;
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
		// Locker states are left unchanged; because assignment happens only while target is null,
		// the first reticle in child order within range of the main camera wins.
		if (ReticlesParent)
		{
			Component[] componentsInChildren = ReticlesParent.GetComponentsInChildren(typeof(Reticle));
			foreach (Component component in componentsInChildren)
			{
				Reticle candidate = (Reticle)component;
				Transform parent = candidate.getParent();
				if (parent != null && target == null)
				{
					var mainCamera = Camera.main;
					var cameraTransform = mainCamera.transform;
					Vector3 v = parent.position - cameraTransform.position;
					float magnitude = v.magnitude;
					if (magnitude < minTargetDistance)
					{
						target = candidate;
					}
				}
			}
		}
	}

	public virtual void changeTarget()
	{
		// The cap here is 1e9 squared, about 31623 units. The nearest other reticle wins, so with
		// on-screen reticles at 10 and 20 units Tab alternates between them and one at 30 units is
		// never reached.
		float nearestSqrDistance = 1000000000;
		Reticle reticle = null;
		Component[] componentsInChildren = ReticlesParent.GetComponentsInChildren(typeof(Reticle));
		foreach (Component component in componentsInChildren)
		{
			Reticle candidate = (Reticle)component;
			if (target != candidate && !OutOfScreen(candidate.getCamPosition()))
			{
				Transform parent = candidate.getParent();
				float sqrMagnitude = (parent.position - player.position).sqrMagnitude;
				if (sqrMagnitude < nearestSqrDistance)
				{
					reticle = candidate;
					nearestSqrDistance = sqrMagnitude;
				}
			}
		}
		if (reticle)
		{
			target.SetLocker("Normal");
			target = reticle;
			target.SetLocker("Tracked");
		}
	}

	public virtual bool OutOfScreen(Vector3 thisTransform)
	{
		// Expects a viewport point: x and y within 0..1 and z not negative, so (0.5, 1.2, 10) and
		// (0.5, 0.5, -3) are both off screen; the negated tests also count NaN as off screen.
		bool result = false;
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

	public virtual void OnEnable()
	{
		GameObject[] allies = GameObject.FindGameObjectsWithTag("Allied");
		int i = 0;
		while (i < allies.Length)
		{
			GameObject reticleObject = (GameObject)UnityEngine.Object.Instantiate(ReticlePref, transform.position, transform.rotation);
			reticleObject.transform.parent = ReticlesParent.transform;
			Reticle reticle = (Reticle)reticleObject.GetComponent(typeof(Reticle));
			reticle.setParent(allies[i].transform);
			i++;
		}
	}

	public virtual void OnDisable()
	{
		if (ReticlesParent)
		{
			// Object.Destroy takes effect at the end of the frame, so destroying children during
			// this loop does not disturb the iteration.
			foreach (Transform child in ReticlesParent.transform)
			{
				UnityEngine.Object.Destroy(child.gameObject);
			}
		}
	}

	public AlledReticleManager()
	{
		minTargetDistance = 4000;
	}

	public GameObject ReticlePref;

	public GameObject ReticlesParent;

	public Transform player;

	public float minTargetDistance;

	public Texture2D None;

	public Reticle target;
}
