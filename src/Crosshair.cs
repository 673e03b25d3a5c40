/*
 * Each frame this picks an Enemy-tagged object closer than minTargetDistance. When that object is
 * not behind this one, the crosshair texture is moved onto it in viewport space and scaled by its
 * distance.
 */
using System;
using UnityEngine;

[Serializable]
public class Crosshair : MonoBehaviour
{
	public GUITexture crosshair;

	public float maxTargetDistance = 10000f;

	public float minTargetDistance = 2000f;

	public GameObject target;

	public float maxProximity = -1f;

	public GameObject[] Enemies;

	public float distance;

	public virtual void Update()
	{
		checkTarget();
	}

	public virtual void checkTarget()
	{
		Enemies = GameObject.FindGameObjectsWithTag("Enemy");
		// The last enemy in the array that is within range wins, not the nearest one. If no enemy
		// is in range, the previous target is kept.
		for (int i = 0; i < Enemies.Length; i++)
		{
			Vector3 toEnemy = Enemies[i].transform.position - transform.position;
			distance = toEnemy.magnitude;
			if (distance < minTargetDistance)
			{
				target = Enemies[i];
			}
		}
		if (target != null && CanSeeTarget(target.transform))
		{
			// The size shrinks as the target's distance grows, to nothing at 2000 units and beyond.
			// At 1000 units the scale is 0.0001 * 1000 = 0.1.
			distance = (target.transform.position - transform.position).magnitude;
			float scale = 0.0001f * Mathf.Max(0, 2000 - distance);
			crosshair.transform.localScale = new Vector3(scale, scale, 0);
			crosshair.transform.position = Camera.main.WorldToViewportPoint(target.transform.position);
		}
	}

	public virtual GameObject GetTarget()
	{
		return target;
	}

	public virtual bool CanSeeTarget(Transform t)
	{
		Vector3 toTarget = t.position - transform.position;
		float dot = Vector3.Dot(toTarget, transform.forward);
		// A result of zero or more means the target is ahead or exactly beside this object, so
		// only targets behind it fail.
		return dot >= 0;
	}
}
