using System;
using UnityEngine;
using Boo.Lang;
using UnityScript.Lang;

/// <summary>
/// Aims at the Player-tagged object while it is within rango. It fires at most once per
/// tiempoRecarga until cantidadMunicion runs out.
/// </summary>
[Serializable]
public class TorretaConDisparo : MonoBehaviour
{
	public float rango = 30f;
	public Transform target;
	public Transform YAxisPivot;
	public Transform XAxisPivot;
	public Rigidbody projectil;
	public float velocidadInicial = 500f;
	public float tiempoRecarga = 0.5f;
	public int cantidadMunicion = 40;
	/// <summary>
	/// Starting at -1 lets the first shot fire at once. Example: 0.5 + -1 = -0.5, which Time.time
	/// always exceeds.
	/// </summary>
	private float ultimoDisparo = -1f;
	public Vector3 heading;
	
	public virtual void  Start ()
	{
		// The target is looked up only here, so a Player that appears later is not picked up.
		if(GameObject.FindWithTag("Player"))
			target = GameObject.FindWithTag("Player").transform;
	}
	
	public virtual void  Update ()
	{
		if(target == null)
			return;//si no hay objetivo, salimos de la rutina
		if(!ObjetivoEnRango())
			return;//si el objetivo esta fuera de rango, salimos de la rutina
		transform.LookAt(target);
		heading = target.position - transform.position;
		// Scaling by (1,0,1) drops the height difference, so the Y pivot only turns left and
		// right.
		Vector3 xzMask = Vector3.right + Vector3.forward;
		Vector3 sidewaysHeading = Vector3.Scale(heading, xzMask);
		YAxisPivot.transform.rotation = Quaternion.LookRotation(sidewaysHeading);
		Disparar();
	}
	
	public virtual void  LateUpdate ()
	{
		// Heading stays zero until the first in-range frame, and it keeps its last value after the
		// target leaves range.
		if(heading != Vector3.zero)
		{
			XAxisPivot.rotation = Quaternion.LookRotation(heading);
		}
	}
	
	public virtual bool ObjetivoEnRango()
	{
		// The distance includes the height difference.
		return Vector3.Distance(transform.position, target.position) <= rango;
	}
	
	public virtual void  Disparar ()
	{
		if(Time.time > (tiempoRecarga + ultimoDisparo) && cantidadMunicion > 0)
		{
			Rigidbody InstantiatedProjectile = (Rigidbody)Instantiate(projectil, transform.position, transform.rotation);
			//ponemos el cañon con la velocidad necesaria para que impacte en el objetivo
			InstantiatedProjectile.velocity = transform.TransformDirection(new Vector3(0, 0, velocidadInicial));
			// The turret's parent must have a collider for the projectile to ignore.
			if(InstantiatedProjectile.GetComponent(typeof(Collider)) != null)
			{
				//hacemos que no choquen la torreta y sus proyectiles
				Physics.IgnoreCollision(InstantiatedProjectile.collider, transform.parent.collider);
			}
			ultimoDisparo = Time.time;
			cantidadMunicion--;
		}
	}
}
