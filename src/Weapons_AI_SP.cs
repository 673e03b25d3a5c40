/*
 * Activates only the child whose index equals currentWeapon at Start, deactivating every other
 * child and its descendants, and sends Fire to this object and its children from FireWeapon.
 */
using System;
using UnityEngine;
using Boo.Lang;
using UnityScript.Lang;

[Serializable]
public class Weapons_AI_SP : MonoBehaviour
{
	public int currentWeapon;
	
	public virtual void  Start ()
	{
		SelectWeapon(currentWeapon);
	}
	
	public virtual void  FixedUpdate ()
	{
		
	}
	
	public virtual void  SelectWeapon ( int  index  ){
		for(int i = 0; i < transform.childCount; i++)
		{
			if(i == index)
				transform.GetChild(i).gameObject.SetActiveRecursively(true);
			else
				transform.GetChild(i).gameObject.SetActiveRecursively(false);
		}
	}
	
	public virtual void  FireWeapon ()
	{
		this.BroadcastMessage("Fire");
	}
}
