/*
 * Single-player weapon control: each press of space broadcasts Fire once, and keys 1 and 2 store
 * and activate weapon child 0 or 1.
 */
using System;
using UnityEngine;

[Serializable]
public class PlayerWeapons_SP : MonoBehaviour
{
	public int currentWeapon;

	public virtual void Start()
	{
		// This starts on whatever currentWeapon holds, which is 0 unless it is set in the
		// Inspector.
		SelectWeapon(currentWeapon);
	}

	public virtual void Update()
	{
		if (Input.GetKeyDown("space"))
		{
			FireWeapon();
		}
		if (Input.GetKeyDown("1"))
		{
			currentWeapon = 0;
			SelectWeapon(0);
		}
		else if (Input.GetKeyDown("2"))
		{
			currentWeapon = 1;
			SelectWeapon(1);
		}
	}

	public virtual void SelectWeapon(int index)
	{
		for (int i = 0; i < transform.childCount; i++)
		{
			if (i == index)
			{
				transform.GetChild(i).gameObject.SetActiveRecursively(true);
			}
			else
			{
				transform.GetChild(i).gameObject.SetActiveRecursively(false);
			}
		}
	}

	public virtual void FireWeapon()
	{
		BroadcastMessage("Fire");
	}
}
