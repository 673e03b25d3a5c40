/*
 * Each frame, a ray is cast forward and downward from the aim point tagged Mira2, along the
 * player's facing, to find where a bomb would land. A hit moves the Sphere marker and the distance
 * label there and stores the point in bombTarget, which getBombTarget returns. A miss hides the
 * marker, shows Arrow and sets bombTarget to zero. Start needs an object tagged Mira2 to exist,
 * while Update keeps searching for the Player tag until it finds one.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class BombAimingSystem : MonoBehaviour
{
	private GameObject target;

	public LayerMask layerMask;

	public Color startColor;

	public float speed = 0.1f;

	private float distanceToGround;

	public GameObject info;

	public GameObject Arrow;

	public Transform Mira2;

	public Vector3 bombTarget;

	public GameObject Sphere;

	public Vector3 horizontDir;

	public Vector3 horizontPoint;

	public virtual void Start()
	{
		target = GameObject.FindWithTag("Player");
		Mira2 = GameObject.FindWithTag("Mira2").transform;
	}

	public virtual void Update()
	{
		if (target)
		{
			horizontDir = target.transform.forward;
			// At 60 frames per second this point is about 333 units ahead (0.0167 * 20000), so its
			// distance changes with frame time.
			horizontPoint = target.transform.position + horizontDir.normalized * (Time.deltaTime * 20000);
			rayCast();
		}
		else
		{
			target = GameObject.FindWithTag("Player");
		}
	}

	public virtual void rayCast()
	{
		Vector3 position = Mira2.transform.position;
		Vector3 forward = target.transform.TransformDirection(Vector3.forward);
		RaycastHit hitInfo = default(RaycastHit);
		LineRenderer lineRenderer = (LineRenderer)GetComponent(typeof(LineRenderer));
		lineRenderer.SetPosition(0, position);
		// The ray starts 1400 units behind the aim point and points downward. For a level forward
		// of (0,0,1) the direction is (0,-45,100), about 24 degrees below horizontal, and 1700 is
		// its length along that direction.
		Vector3 rayDirection = forward * 100 + new Vector3(0, -45, 0);
		if (Physics.Raycast(position - forward * 1400, rayDirection, out hitInfo, 1700, layerMask.value))
		{
			lineRenderer.SetPosition(1, hitInfo.point);
			distanceToGround = hitInfo.distance;
			Sphere.active = true;
			Vector3 markerPoint = hitInfo.point + new Vector3(0, 20, 0);
			Sphere.transform.position = markerPoint;
			bombTarget = markerPoint;
			info.transform.position = Camera.main.WorldToViewportPoint(markerPoint);
			info.guiText.text = distanceToGround.ToString();
			Arrow.guiTexture.enabled = false;
		}
		else
		{
			lineRenderer.SetPosition(1, horizontPoint);
			Sphere.active = false;
			info.guiText.text = string.Empty;
			bombTarget = new Vector3(0, 0, 0);
			Arrow.guiTexture.enabled = true;
		}
	}

	public virtual Vector3 getBombTarget()
	{
		return bombTarget;
	}

	public virtual void OnGUI()
	{
		Vector3 arrowPoint = Camera.main.WorldToViewportPoint(Mira2.position);
		arrowPoint.y = arrowPoint.y + 0.1f;
		Arrow.transform.position = arrowPoint;
	}
}
