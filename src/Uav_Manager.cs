/*
 * Spawns AI aircraft from a prefab as children of this object and, for objective ones, raises the
 * objective count of the mission manager looked up in Start (skipped when none was found) and
 * marks the aircraft flagged.
 */
using System;
using UnityEngine;

[Serializable]
public class Uav_Manager : MonoBehaviour
{
	public Transform UavPref;
	private MissionManager MissionMgr;

	public virtual void Start()
	{
		MissionMgr = (MissionManager)FindObjectOfType(typeof(MissionManager));
	}

	public virtual void addAIAircraft(Vector3 Position, Quaternion Rotation, bool Oflag)
	{
		Transform UavInstance = (Transform)Instantiate(UavPref, Position, Rotation);
		GameObject Uav = UavInstance.gameObject;
		// Spawned UAVs are parented under this manager.
		Uav.transform.parent = transform;
		if (Oflag)
		{
			if (MissionMgr)
			{
				MissionMgr.ObejctiveFlags += 1;
			}
			ObjectiveFlagged objectiveFlagged = (ObjectiveFlagged)Uav.GetComponent(typeof(ObjectiveFlagged));
			objectiveFlagged.setFlagged(true);
		}
	}
}
