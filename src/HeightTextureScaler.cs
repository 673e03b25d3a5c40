using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class HeightTextureScaler : MonoBehaviour
{
	public Transform target;

	public int scaleX;

	public int scaleY;

	public HeightTextureScaler()
	{
		scaleX = 30;
		scaleY = 30;
	}

	public virtual void Start()
	{
		target = GameObject.FindWithTag("Player").transform;
	}

	/// <summary>
	/// Sets bump map tiling by player altitude. At or below 200 it is 200x200, from 1000 it is
	/// 70x100, and from 2500 it is 30x30. Between 200 and 1000 the last value stays.
	/// </summary>
	public virtual void Update()
	{
		if (!target)
		{
			return;
		}
		if (((Component)target).transform.position.y <= 200)
		{
			scaleX = 200;
			scaleY = 200;
			((Component)this).renderer.material.SetTextureScale("_BumpMap", new Vector2((float)scaleX, (float)scaleY));
		}
		if (((Component)target).transform.position.y >= 1000)
		{
			scaleX = 70;
			scaleY = 100;
			((Component)this).renderer.material.SetTextureScale("_BumpMap", new Vector2((float)scaleX, (float)scaleY));
		}
		// Checked after the 1000 branch, so above 2500 this value wins.
		if (((Component)target).transform.position.y >= 2500)
		{
			scaleX = 30;
			scaleY = 30;
			((Component)this).renderer.material.SetTextureScale("_BumpMap", new Vector2((float)scaleX, (float)scaleY));
		}
	}

	public virtual void OnCollisionEnter(Collision collision)
	{
		// Any collision with a Player-tagged object applies 100 damage through its
		// DamageReceiver_SP.
		if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(UnityScript.Lang.UnityRuntimeServices.GetProperty(collision.gameObject, "tag"), "Player"))
		{
			DamageReceiver_SP damageReceiver_SP = (DamageReceiver_SP)(object)RuntimeServices.Coerce(UnityScript.Lang.UnityRuntimeServices.Invoke(collision.gameObject, "GetComponent", new object[1] { typeof(DamageReceiver_SP) }, typeof(MonoBehaviour)), typeof(DamageReceiver_SP));
			damageReceiver_SP.ApplyDamage((float)100);
		}
	}
}
