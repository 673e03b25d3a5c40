/*
 * Instantiates the Alighator prefab as a child of this object. When Oflag is set, it adds one to
 * MissionManager's objective flag count, if a MissionManager exists, and marks the instance's
 * ObjectiveFlagged component.
 */
using System;
using UnityEngine;

[Serializable]
public class Alighator_Manager : MonoBehaviour
{
	public Transform AlighatorPref;
	private MissionManager MissionMgr;
	public Transform Origin;
	public Transform player;

	public virtual void Start()
	{
		MissionMgr = (MissionManager)FindObjectOfType(typeof(MissionManager));
		if (GameObject.FindWithTag("Player"))
		{
			player = GameObject.FindWithTag("Player").transform;
		}
	}

	public virtual void addAlighator(Vector3 Position, Quaternion Rotation, bool Oflag)
	{
		Transform AlighatorInstance = (Transform)Instantiate(AlighatorPref, Position, Rotation);
		GameObject Alighatorsito = AlighatorInstance.gameObject;
		Alighatorsito.transform.parent = transform;
		if (Oflag)
		{
			if (MissionMgr)
			{
				MissionMgr.ObejctiveFlags += 1;
			}
			// The prefab must carry ObjectiveFlagged, or flagged is null here.
			ObjectiveFlagged flagged = (ObjectiveFlagged)Alighatorsito.GetComponent(typeof(ObjectiveFlagged));
			flagged.setFlagged(true);
		}
	}
}
