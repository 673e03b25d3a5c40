/*
 * Keeps a networked object's selected weapon in step across peers. At Start, a copy that is not
 * owned asks the server over RPC. The server then sends setCurrentWeapon to every other peer,
 * which stores the index and activates that child.
 */
using System;
using UnityEngine;

[Serializable]
public class PlayerWeapons_AI : MonoBehaviour
{
	public int currentWeapon;

	public virtual void Start()
	{
		SelectWeapon(0);
		if (!networkView.isMine)
		{
			networkView.RPC("callCurrentWeapon", RPCMode.Server, new object[0]);
		}
	}

	public virtual void FixedUpdate()
	{
	}

	[RPC]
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

	[RPC]
	public virtual void FireWeapon()
	{
		BroadcastMessage("Fire");
	}

	[RPC]
	public virtual void setCurrentWeapon(int currentW)
	{
		currentWeapon = currentW;
		SelectWeapon(currentW);
	}

	[RPC]
	public virtual void callCurrentWeapon()
	{
		if (Network.isServer)
		{
			networkView.RPC("setCurrentWeapon", RPCMode.Others, new object[1] { currentWeapon });
		}
	}
}
