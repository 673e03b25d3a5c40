/*
 * Fires hitscan rounds while left shift is held. LateUpdate broadcasts Fire to this object and its
 * children, and Fire emits every shot owed since the last call at fireRate spacing. Each
 * FireOneShot casts a randomly deflected ray that pushes, marks and damages what it hits. Emptying
 * the clip starts Reload, which refills it after reloadTime while clips remain.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class MachineGun : MonoBehaviour {

	public float range = 2000f;
	public float fireRate = 0.01f;
	public float force = 10f;
	public float damage = 5f;
	public int bulletsPerClip = 2000;
	public int clips;
	public float reloadTime = 0.5f;
	public ParticleEmitter hitParticles;
	public float errorAngle = 0.3f;
	private int bulletsLeft;
	private float nextFireTime;
	private int m_LastFrameShot = -1;

	#region Start()
	// Use this for initialization
	public virtual void Start () {
		if (hitParticles)
		hitParticles.emit = false;
		bulletsLeft = bulletsPerClip;
	}
	#endregion

	#region LateUpdate()
	public virtual void LateUpdate () {
		if (Input.GetKey("left shift"))
		BroadcastMessage("Fire");
	}
	#endregion

	#region Fire()
	public virtual void Fire () {
		if (bulletsLeft == 0)
		return;

		// After a pause longer than fireRate, the schedule restarts one frame back instead of
		// replaying the backlog. With fireRate 0.01 and a 0.02 s frame, that yields two shots.
		if (Time.time - fireRate > nextFireTime)
		nextFireTime = Time.time - Time.deltaTime;

		while (nextFireTime < Time.time && bulletsLeft != 0) {
			FireOneShot();
			nextFireTime += fireRate;
		}
	}
	#endregion

	#region FireOneShot()
	public virtual void FireOneShot () {
		// The Euler angles come from a point in the unit sphere scaled by errorAngle, so at the
		// default each shot tilts by at most 0.3 degrees per axis.
		Vector3 direction = Quaternion.Euler(Random.insideUnitSphere * errorAngle) * transform.forward;
		RaycastHit hit;

		if (Physics.Raycast(transform.position, direction, out hit, range)) {
			if (hit.rigidbody)
			hit.rigidbody.AddForceAtPosition(force * direction, hit.point);

			if (hitParticles) {
				hitParticles.transform.position = hit.point;
				hitParticles.transform.rotation = Quaternion.FromToRotation(Vector3.up, hit.normal);
				hitParticles.Emit();
			}

			hit.collider.SendMessageUpwards("ApplyDamage", damage, SendMessageOptions.DontRequireReceiver);
		}

		bulletsLeft--;
		m_LastFrameShot = Time.frameCount;
		enabled = true;

		if (bulletsLeft == 0)
		StartCoroutine(Reload());
	}
	#endregion

	#region Reload()
	public virtual IEnumerator Reload () {
		yield return new WaitForSeconds(reloadTime);

		if (clips > 0) {
			clips--;
			bulletsLeft = bulletsPerClip;
		}
	}
	#endregion

	#region GetBulletsLeft()
	public virtual int GetBulletsLeft () {
		return bulletsLeft;
	}
	#endregion
}
