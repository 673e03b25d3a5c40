using System;
using UnityEngine;
using UnityScript.Lang;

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
		// The target is the last listed enemy closer than minTargetDistance. If none is that
		// close, the previous target stays.
		for (int i = 0; i < Extensions.get_length(Enemies); i = checked(i + 1))
		{
			Vector3 vector = Enemies[i].transform.position - ((Component)this).transform.position;
			distance = vector.magnitude;
			if (distance < minTargetDistance)
			{
				target = Enemies[i];
			}
		}
		if ((UnityEngine.Object)target != (UnityEngine.Object)null && CanSeeTarget(target.transform))
		{
			// The size shrinks as the target's distance grows, to nothing at 2000 units and beyond.
			// At 1000 units the scale is 0.0001 * 1000 = 0.1.
			distance = (target.transform.position - ((Component)this).transform.position).magnitude;
			float num = 0.0001f * Mathf.Max(0, 2000 - distance);
			((Component)crosshair).transform.localScale = new Vector3(num, num, 0);
			((Component)crosshair).transform.position = Camera.main.WorldToViewportPoint(target.transform.position);
		}
	}

	public virtual GameObject GetTarget()
	{
		return target;
	}

	public virtual bool CanSeeTarget(Transform t)
	{
		Vector3 vector = t.position - ((Component)this).transform.position;
		float num = Vector3.Dot(vector, ((Component)this).transform.forward);
		// A dot product of zero or more means the target is not behind this object's forward
		// plane. Range and cover are not checked.
		return num >= 0;
	}
}
