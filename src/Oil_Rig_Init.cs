/*
 * Adds one to the scene MissionManager's ProtectedObjectives count at Start.
 */
using System;
using UnityEngine;

[Serializable]
public class Oil_Rig_Init : MonoBehaviour
{
	private MissionManager MissionMgr;

	public virtual void Start()
	{
		MissionMgr = (MissionManager)GameObject.FindObjectOfType(typeof(MissionManager));
		MissionMgr.ProtectedObjectives = MissionMgr.ProtectedObjectives + 1;
	}

	public virtual void Update()
	{
	}
}
