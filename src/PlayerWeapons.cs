/*
 * Handles weapon input for the owned player only. Fire1 broadcasts Fire to this object and its
 * children, and keys 1 to 4 choose which child stays active.
 */
using System;
using UnityEngine;

[Serializable]
public class PlayerWeapons : MonoBehaviour
{
	public virtual void Start()
	{
		SelectWeapon(0);
	}

	public virtual void Update()
	{
		if (networkView.isMine)
		{
			if (Input.GetButton("Fire1"))
			{
				BroadcastMessage("Fire");
			}
			if (Input.GetKeyDown("1"))
			{
				SelectWeapon(0);
			}
			else if (Input.GetKeyDown("2"))
			{
				SelectWeapon(1);
			}
			else if (Input.GetKeyDown("3"))
			{
				SelectWeapon(2);
			}
			else if (Input.GetKeyDown("4"))
			{
				SelectWeapon(3);
			}
		}
	}

	public virtual void SelectWeapon(int index)
	{
		// Only the child at index is activated. An out-of-range index, such as 5 with four
		// children, deactivates all of them.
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
}
