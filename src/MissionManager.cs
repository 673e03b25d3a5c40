/*
 * Works through the Missions array in order, advancing at most once per frame. Once the current
 * mission reports done, it is disabled and the next one starts. When all are done, MissionFinished
 * loads the previous scene index.
 */
using System;
using UnityEngine;

[Serializable]
public class MissionManager : MonoBehaviour
{
	public MissionManager()
	{
		activateMission = true;
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		MissionTransition();
	}

	public virtual void MissionTransition()
	{
		if (currentMission < Missions.Length)
		{
			Mission mission = (Mission)Missions[currentMission].GetComponent(typeof(Mission));
			if (mission.GetMissionState())
			{
				mission.enabled = false;
				currentMission = currentMission + 1;
			}
		}
		// This is true at once for an empty array, and it stays true, so a new 4 s Invoke is
		// queued every frame.
		if (currentMission == Missions.Length)
		{
			Invoke("MissionFinished", 4);
		}
	}

	public virtual void MissionFinished()
	{
		if (Application.loadedLevel > 0)
		{
			Application.LoadLevel(Application.loadedLevel - 1);
		}
	}

	public GameObject PUMessage;
	public GameObject[] Missions;
	public int ObejctiveFlags;
	public int currentMission;
	public bool nextMission;
	public bool activateMission;
	public int ProtectedObjectives;
}
