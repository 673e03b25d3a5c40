/*
 * Instantiates the Cyclop prefab as a child of this object. With Oflag set, it bumps
 * MissionManager's objective flag count when a MissionManager exists and marks the instance's
 * ObjectiveFlagged component. Mission will not advance past the current objective until that count
 * is back at zero.
 */
using System;
using UnityEngine;

[Serializable]
public class Cyclops_Manager : MonoBehaviour
{
	public Transform CyclopPref;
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

	public virtual void addCyclop(Vector3 Position, Quaternion Rotation, bool Oflag)
	{
		Transform CyclopInstance = (Transform)Instantiate(CyclopPref, Position, Rotation);
		GameObject Cyclopsito = CyclopInstance.gameObject;
		Cyclopsito.transform.parent = transform;
		if (Oflag)
		{
			if (MissionMgr)
			{
				MissionMgr.ObejctiveFlags += 1;
			}
			// The prefab must carry ObjectiveFlagged, or flagged is null here.
			ObjectiveFlagged flagged = (ObjectiveFlagged)Cyclopsito.GetComponent(typeof(ObjectiveFlagged));
			flagged.setFlagged(true);
		}
	}
}
