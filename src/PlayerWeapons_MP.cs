using System;
using UnityEngine;

[Serializable]
public class PlayerWeapons_MP : MonoBehaviour
{
	public int currentWeapon;

	public virtual void Start()
	{
		// Starts on child 0, its currentWeapon. Remote copies then ask the server which weapon is current.
		SelectWeapon(0);
		if (!networkView.isMine)
		{
			networkView.RPC("callCurrentWeapon", RPCMode.Server, new object[0]);
		}
	}

	public virtual void Update()
	{
		// Only the owner sends input. Fire and selection go to every peer, including this one, so
		// all copies show the same child.
		if (networkView.isMine)
		{
			// Sent on every frame while space is held.
			if (Input.GetKey("space"))
			{
				networkView.RPC("FireWeapon", RPCMode.All, new object[0]);
			}
			if (Input.GetKeyDown("1"))
			{
				networkView.RPC("setCurrentWeapon", RPCMode.All, new object[1] { 0 });
				// setCurrentWeapon sets currentWeapon on every copy, the server's too, which
				// callCurrentWeapon answers with.
				currentWeapon = 0;
			}
			else if (Input.GetKeyDown("2"))
			{
				networkView.RPC("setCurrentWeapon", RPCMode.All, new object[1] { 1 });
				currentWeapon = 1;
			}
			else if (Input.GetKeyDown("3"))
			{
				networkView.RPC("setCurrentWeapon", RPCMode.All, new object[1] { 2 });
				currentWeapon = 2;
			}
			else if (Input.GetKeyDown("4"))
			{
				networkView.RPC("setCurrentWeapon", RPCMode.All, new object[1] { 3 });
				currentWeapon = 3;
			}
		}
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
		// Only the server replies, and it sends to every other peer.
		if (Network.isServer)
		{
			networkView.RPC("setCurrentWeapon", RPCMode.Others, new object[1] { currentWeapon });
		}
	}
}
