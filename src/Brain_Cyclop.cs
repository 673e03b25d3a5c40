/*
 * While the player is within 4000 units, asks AIManager for flagged UAVs up to JetLimit. Spawns
 * are spaced by a random whole number of seconds from 10 to 20.
 */
using System;
using UnityEngine;

[Serializable]
public class Brain_Cyclop : MonoBehaviour
{
	private AIManager AImanager;
	public int reloadTime;
	private float lastShot;
	public GameObject player_pref;
	public int JetLimit;
	public int CurrentJets;
	public Brain_Cyclop()
	{
		reloadTime = 1;
		lastShot = -1f;
		JetLimit = 5;
	}

	public virtual void Start()
	{
		AImanager = (AIManager)FindObjectOfType(typeof(AIManager));
		player_pref = GameObject.FindWithTag("Player");
	}

	public virtual void Update()
	{
		float playerDistance = Vector3.Distance(player_pref.transform.position, transform.position);
		if (!(playerDistance >= 4000) && !(Time.time <= reloadTime + lastShot))
		{
			if (CurrentJets < JetLimit)
			{
				AImanager.addUav01(true);
				// Nothing here lowers CurrentJets, so one Cyclop spawns at most JetLimit UAVs (5
				// by default).
				CurrentJets += 1;
				reloadTime = (int)UnityEngine.Random.Range(10f, 20f);
				lastShot = Time.time;
			}
		}
	}
}
