/*
 * Each frame, rescans objects tagged Player and makes any one closer than minTargetDistance the
 * target. It turns toward that target and fires when the target lies far enough ahead, using a
 * random 5 to 10 second cooldown. Fire is sent by BroadcastMessage to this object and its
 * children.
 */
using System;
using UnityEngine;

[Serializable]
public class Brain_AI : MonoBehaviour
{
	public float reloadTime;
	private float lastShot;
	public float maxTargetDistance;
	public float minTargetDistance;
	public GameObject[] Players;
	public float dot;
	public float distance;
	public float proximity;
	public GameObject target;
	public int maxProximity;
	public Brain_AI()
	{
		reloadTime = 1f;
		lastShot = -1f;
		maxTargetDistance = 10000f;
		minTargetDistance = 1000f;
		maxProximity = -1;
	}

	public virtual void Start()
	{
		Players = GameObject.FindGameObjectsWithTag("Player");
	}

	public virtual void Update()
	{
		Players = GameObject.FindGameObjectsWithTag("Player");
		for (int i = 0; i < Players.Length; i++)
		{
			Vector3 toPlayer = Players[i].transform.position - transform.position;
			distance = toPlayer.magnitude;
			// When several players are in range, each one is handled in turn and the last in array
			// order remains the target.
			if (!(distance >= minTargetDistance))
			{
				target = Players[i];
				if (CanSeeTarget(target.transform))
				{
					Attack(target.transform);
				}
				maxProximity = (int)proximity;
			}
		}
	}

	public virtual GameObject GetTarget()
	{
		return target;
	}

	public virtual bool CanSeeTarget(Transform target)
	{
		Vector3 toTarget = target.position - transform.position;
		float dot = Vector3.Dot(toTarget, transform.forward);
		// The dot product is the target's distance along forward. A target 300 units straight
		// ahead passes, while one 150 ahead or anywhere behind fails.
		return !(dot <= 200);
	}

	public virtual void Attack(Transform target)
	{
		Vector3 myDirection = target.position - transform.position;
		transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(myDirection), 5 * Time.deltaTime);
		// Pitch and roll are zeroed after the slerp, so the craft only yaws toward the target.
		transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);
		// With reloadTime 1 and lastShot -1, the first shot is allowed as soon as Time.time passes
		// 0.
		if (!(Time.time <= reloadTime + lastShot))
		{
			BroadcastMessage("Fire");
			lastShot = Time.time;
			reloadTime = UnityEngine.Random.Range(5f, 10f);
		}
	}
}
