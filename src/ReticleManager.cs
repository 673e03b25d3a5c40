using System;
using UnityEngine;
using UnityScript.Lang;

/// <summary>
/// Gives each enemy a reticle, picks one as the target, cycles targets with tab or d, and locks a
/// target closer than minTargetDistance.
/// </summary>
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
		GameObject[] array = GameObject.FindGameObjectsWithTag("Enemy");
		// Only enemies present at enable get a reticle. Enemies added later need addReticle.
		for (int i = 0; i < Extensions.get_length(array); i = checked(i + 1))
		{
			GameObject gameObject = null;
			gameObject = (GameObject)Instantiate(ReticlePref, ((Component)this).transform.position, ((Component)this).transform.rotation);
			gameObject.transform.parent = ReticlesParent.transform;
			Reticle reticle = (Reticle)gameObject.gameObject.GetComponent(typeof(Reticle));
			reticle.setParent(array[i].transform);
		}
	}

	public virtual void OnDisable()
	{
		if ((bool)ReticlesParent)
		{
			Transform transform;
			// Destroy is deferred, so removing children does not disturb this enumeration.
			System.Collections.IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(ReticlesParent.transform);
			while (enumerator.MoveNext())
			{
				transform = (Transform)enumerator.Current;
				Destroy(((Component)transform).gameObject);
				UnityRuntimeServices.Update(enumerator, transform);
			}
		}
	}

	public virtual void Start()
	{
		// Throws if no object is tagged Player.
		player = GameObject.FindWithTag("Player").transform;
	}

	public virtual void Update()
	{
		if ((UnityEngine.Object)target == (UnityEngine.Object)null)
		{
			// With no target, the nearest on-screen reticle becomes Tracked.
			checkTargets();
		}
		if ((bool)target)
		{
			if ((Input.GetKeyDown("tab") || Input.GetKeyDown("d")) && (bool)target)
			{
				changeTarget();
			}
			// A target that leaves the screen drops back to Tracked but remains the target.
			if (OutOfScreen(target.getCamPosition()))
			{
				target.recetLocker();
			}
			// A lock is requested every frame until the state is Locked. Reticle ignores repeated
			// requests while ONLocked.
			if (!(target.getLockerState() == "Locked") && !OutOfScreen(target.getCamPosition()))
			{
				Vector3 vector = target.getParent().position - player.position;
				float num = vector.magnitude;
				if (!(num >= minTargetDistance))
				{
					target.SetLocker("Locked");
				}
			}
		}
	}

	public virtual void addReticle(GameObject obj)
	{
		GameObject gameObject = null;
		gameObject = (GameObject)Instantiate(ReticlePref, ((Component)this).transform.position, ((Component)this).transform.rotation);
		gameObject.transform.parent = ReticlesParent.transform;
		Reticle reticle = (Reticle)gameObject.gameObject.GetComponent(typeof(Reticle));
		reticle.setParent(obj.transform);
	}

	public virtual void SetGuiTexture(Transform Enemy, Texture2D texture)
	{
		object components = ReticlesParent.GetComponentsInChildren(typeof(Reticle));
		Reticle reticle;
		System.Collections.IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(components);
		while (enumerator.MoveNext())
		{
			reticle = (Reticle)enumerator.Current;
			if ((UnityEngine.Object)reticle.getParent() == (UnityEngine.Object)Enemy)
			{
				reticle.SetGuiTexture(texture);
				UnityRuntimeServices.Update(enumerator, reticle);
			}
		}
	}

	public virtual Transform getTargetTransform()
	{
		Transform result = null;
		// Returns a transform only after the lock animation has finished, and null otherwise.
		if (!((UnityEngine.Object)target == (UnityEngine.Object)null) && target.getLockerState() == "Locked")
		{
			result = target.getParent();
		}
		return result;
	}

	public virtual void checkTargets()
	{
		object componentsInChildren = ReticlesParent.GetComponentsInChildren(typeof(Reticle));
		Reticle reticle = null;
		// Squared distances are compared, so the start value 1e10 covers targets up to 100000
		// units away.
		float num = 10000000000L;
		System.Collections.IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(componentsInChildren);
		while (enumerator.MoveNext())
		{
			Reticle reticle2 = (Reticle)enumerator.Current;
			// The current target is never chosen again.
			if (!((UnityEngine.Object)target == (UnityEngine.Object)reticle2) && !OutOfScreen(reticle2.getCamPosition()))
			{
				float num2 = (reticle2.getParent().position - player.position).sqrMagnitude;
				UnityRuntimeServices.Update(enumerator, reticle2);
				if (!(num2 >= num))
				{
					reticle = reticle2;
					num = num2;
					UnityRuntimeServices.Update(enumerator, reticle2);
				}
			}
		}
		if ((bool)reticle)
		{
			target = reticle;
			target.SetLocker("Tracked");
		}
	}

	public virtual void checkTargets2()
	{
		if ((bool)ReticlesParent)
		{
			object componentsInChildren = ReticlesParent.GetComponentsInChildren(typeof(Reticle));
			float num = 1000000000f;
			System.Collections.IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(componentsInChildren);
			while (enumerator.MoveNext())
			{
				Reticle reticle = (Reticle)enumerator.Current;
				// Once target is set this test fails, so the first reticle within range of the
				// camera wins.
				if ((UnityEngine.Object)reticle.getParent() != (UnityEngine.Object)null && (UnityEngine.Object)target == (UnityEngine.Object)null)
				{
					Vector3 vector = reticle.getParent().position - ((Component)Camera.main).transform.position;
					UnityRuntimeServices.Update(enumerator, reticle);
					float num2 = vector.magnitude;
					if (!(num2 >= minTargetDistance))
					{
						target = reticle;
						UnityRuntimeServices.Update(enumerator, reticle);
					}
				}
			}
		}
	}

	public virtual void changeTarget()
	{
		object componentsInChildren = ReticlesParent.GetComponentsInChildren(typeof(Reticle));
		Reticle reticle = null;
		// 1e9 compared against squared distance covers only about 31623 units, less than
		// checkTargets covers.
		float num = 1000000000f;
		System.Collections.IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(componentsInChildren);
		while (enumerator.MoveNext())
		{
			Reticle reticle2 = (Reticle)enumerator.Current;
			if (!((UnityEngine.Object)target == (UnityEngine.Object)reticle2) && !OutOfScreen(reticle2.getCamPosition()))
			{
				float num2 = (reticle2.getParent().position - player.position).sqrMagnitude;
				UnityRuntimeServices.Update(enumerator, reticle2);
				if (!(num2 >= num))
				{
					reticle = reticle2;
					num = num2;
					UnityRuntimeServices.Update(enumerator, reticle2);
				}
			}
		}
		// If no other on-screen reticle exists, the current target is kept.
		if ((bool)reticle)
		{
			// The old target returns to Normal before the switch.
			target.SetLocker("Normal");
			target = reticle;
			target.SetLocker("Tracked");
		}
	}

	/// <summary>
	/// Viewport bounds 0..1 are inclusive, and a negative z means the point is behind the camera.
	/// </summary>
	public virtual bool OutOfScreen(Vector3 thisTransform)
	{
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
}
