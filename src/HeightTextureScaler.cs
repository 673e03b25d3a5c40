/*
 * Sets the tiling of this object's bump map from the height of the Player-tagged object, and deals
 * 100 damage to the player on collision.
 */
using System;
using UnityEngine;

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

	public virtual void Update()
	{
		if (!target)
		{
			return;
		}
		// The height checks are not exclusive. At y 3000 both upper branches run, and the last one
		// leaves 30×30. Between 200 and 1000 the scale is left unchanged.
		if (target.transform.position.y <= 200)
		{
			scaleX = 200;
			scaleY = 200;
			renderer.material.SetTextureScale("_BumpMap", new Vector2(scaleX, scaleY));
		}
		if (target.transform.position.y >= 1000)
		{
			scaleX = 70;
			scaleY = 100;
			renderer.material.SetTextureScale("_BumpMap", new Vector2(scaleX, scaleY));
		}
		if (target.transform.position.y >= 2500)
		{
			scaleX = 30;
			scaleY = 30;
			renderer.material.SetTextureScale("_BumpMap", new Vector2(scaleX, scaleY));
		}
	}

	public virtual void OnCollisionEnter(Collision collision)
	{
		if (collision.gameObject.tag == "Player")
		{
			DamageReceiver_SP damageReceiver_SP = (DamageReceiver_SP)collision.gameObject.GetComponent(typeof(DamageReceiver_SP));
			damageReceiver_SP.ApplyDamage(100);
		}
	}
}
