/*
 * Spawns enemy craft relative to Origin by handing a position and rotation to the matching spawner
 * component found in Start, and counts each spawn in Num. Start must run before any add call,
 * because the spawner references stay null until then.
 */
using System;
using UnityEngine;

[Serializable]
public class AIManager : MonoBehaviour
{
	public Transform Origin;
	public UnityScript.Lang.Array Allaircrafts;
	public int Num;
	private MissionManager MissionMgr;
	private Uav_Manager Uav_Mgr;
	private Cyclops_Manager Cyclop_Mgr;
	private Alighator_Manager Alighator_Mgr;
	public AIManager()
	{
		Allaircrafts = new UnityScript.Lang.Array();
	}

	public virtual void Start()
	{
		MissionMgr = (MissionManager)FindObjectOfType(typeof(MissionManager));
		Uav_Mgr = (Uav_Manager)FindObjectOfType(typeof(Uav_Manager));
		Cyclop_Mgr = (Cyclops_Manager)FindObjectOfType(typeof(Cyclops_Manager));
		Alighator_Mgr = (Alighator_Manager)FindObjectOfType(typeof(Alighator_Manager));
	}

	public virtual void Think()
	{
	}

	public virtual void addUav01(bool Oflag)
	{
		Uav_Mgr.addAIAircraft(Origin.position + new Vector3(0, 200, 0), Origin.rotation, Oflag);
		// Nothing here decreases Num, so unless it is changed elsewhere, getCurrentEnemyNum
		// reports spawns made rather than enemies still alive.
		Num++;
	}

	public virtual void addCyclop(bool Oflag)
	{
		Cyclop_Mgr.addCyclop(Origin.position + new Vector3(0, 100, 0), Origin.rotation, Oflag);
		Num++;
	}

	public virtual void addAlighator(bool Oflag, Vector3 OffSet)
	{
		Alighator_Mgr.addAlighator(Origin.position + OffSet, Origin.rotation, Oflag);
		Num++;
	}

	public virtual int getCurrentEnemyNum()
	{
		return Num;
	}
}
