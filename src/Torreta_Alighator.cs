/*
 * Aims a two-pivot turret at the Player-tagged object or the nearest Allied-tagged object within
 * rango, and fires Rigidbody projectiles at a reload-limited rate. Start finds both targets and
 * the parent's spherespeed component. Each Update picks a target, prefers the player when both are
 * in range, and turns spherespeed off while aiming and back on otherwise. The yaw pivot gets the
 * heading flattened to the XZ plane in Update, and LateUpdate then points the pitch pivot along
 * the full heading.
 */
using System;
using UnityEngine;
using Boo.Lang;
using UnityScript.Lang;

[Serializable]
public class Torreta_Alighator : MonoBehaviour
{
	public float rango = 30f;
	public Transform target;
	public Transform target_Allied;
	public bool Shooting;
	public Transform YAxisPivot;
	public Transform XAxisPivot;
	public Rigidbody projectil;
	public float velocidadInicial = 500f;
	public float tiempoRecarga = 0.5f;
	public int cantidadMunicion = 40;
	private float ultimoDisparo = -1f;
	public spherespeed sSpeed;
	public Vector3 heading;
	
	public virtual void  Start ()
	{
		if(GameObject.FindWithTag("Player"))
			target = GameObject.FindWithTag("Player").transform;
		target_Allied = FindClosestEnemy_Allied().transform;
		sSpeed = (spherespeed)transform.parent.GetComponent(typeof(spherespeed));
	}
	
	public virtual void  Update ()
	{
		bool Shooting_Enemy = false;
		bool Shooting_Allied = false;
		// Allies are searched for again only when both targets are gone; a destroyed object
		// compares equal to null under Unity's object equality.
		if(target == null && target_Allied == null)
		{
			GameObject closest = FindClosestEnemy_Allied();
			if(closest)
				target_Allied = closest.transform;
		}
		if(ObjetivoEnRango(target_Allied))
		{
			Shooting_Allied = true;
			transform.LookAt(target_Allied);
		}
		// Checked after the ally, so the player wins both the LookAt and the aim target when both
		// are in range.
		if(ObjetivoEnRango(target))
		{
			transform.LookAt(target);
			Shooting_Enemy = true;
		}
		if (!Shooting_Enemy && !Shooting_Allied)
		{
			sSpeed.enabled = true;
			return;//si no hay objetivo, salimos de la rutina
		}
		sSpeed.enabled = false;
		Transform aimTarget = Shooting_Enemy ? target : target_Allied;
		heading = aimTarget.position - transform.position;
		// Zeroing Y keeps the yaw pivot level: a heading of (3, 4, 0) becomes (3, 0, 0).
		Vector3 xzMask = Vector3.right + Vector3.forward;
		Vector3 sidewaysHeading = Vector3.Scale(heading, xzMask);
		YAxisPivot.transform.rotation = Quaternion.LookRotation(sidewaysHeading);
		Disparar();
	}
	
	public virtual void  LateUpdate ()
	{
		if(heading != Vector3.zero)
		{
			XAxisPivot.rotation = Quaternion.LookRotation(heading);
		}
	}
	
	public virtual bool ObjetivoEnRango(Transform tar)
	{
		// A missing or destroyed target returns false, so callers may pass null.
		return (!tar ? false : Vector3.Distance(transform.position, tar.position) <= rango);
	}
	
	public virtual void  Disparar ()
	{
		// ultimoDisparo starts at -1, so with tiempoRecarga 0.5 the limit is -0.5 and the first
		// shot can go on the first frame in range.
		if(Time.time > (tiempoRecarga + ultimoDisparo) && cantidadMunicion > 0)
		{
			Rigidbody InstantiatedProjectile = (Rigidbody)Instantiate(projectil, transform.position, transform.rotation);
			//ponemos el cañon con la velocidad necesaria para que impacte en el objetivo
			InstantiatedProjectile.velocity = transform.TransformDirection(new Vector3(0, 0, velocidadInicial));
			if(InstantiatedProjectile.GetComponent(typeof(Collider)) != null)
			{
				//hacemos que no choquen la torreta y sus proyectiles
				Physics.IgnoreCollision(InstantiatedProjectile.collider, transform.parent.collider);
			}
			ultimoDisparo = Time.time;
			cantidadMunicion--;
		}
	}
	
	/// <summary>
	/// Compares squared distances, which rank the same as real ones without a square root; returns
	/// null when no object has the tag.
	/// </summary>
	public virtual GameObject FindClosestEnemy_Allied()
	{
		// Find all game objects with tag Allied
		GameObject[] gos = GameObject.FindGameObjectsWithTag("Allied");
		GameObject closest = null;
		float distance = Mathf.Infinity;
		Vector3 position = transform.position;
		// Iterate through them and find the closest one
		for(int i = 0; i < gos.Length; i++)
		{
			GameObject go = gos[i];
			Vector3 diff = go.transform.position - position;
			float curDistance = diff.sqrMagnitude;
			if(curDistance < distance)
			{
				closest = go;
				distance = curDistance;
			}
		}
		return closest;
	}
}
