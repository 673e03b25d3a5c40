/*
 * Positions a GUI element at the viewport point of the target that ReticleManager reports as
 * locked, checked every FixedUpdate. Without a target the element is moved to (-1, -1, 0), outside
 * the viewport. With clampToScreen, the target is first pushed in front of the camera, and
 * CheckArrow swaps in an edge arrow texture when the point falls outside the viewport. The point
 * is then clamped inside the border.
 */
using System;
using UnityEngine;

[Serializable]
[RequireComponent(typeof(GUIText))]
public class ArrowSystem33 : MonoBehaviour
{
	public virtual void Start()
	{
		thisTransform = transform;
		ReticleMgr = (ReticleManager)UnityEngine.Object.FindObjectOfType(typeof(ReticleManager));
	}

	public ArrowSystem33()
	{
		offset = Vector3.up;
		clampBorderSize = 0.05f;
		useMainCamera = true;
	}

	public bool OutOfWindows;

	public Transform target;

	public Texture2D[] Arrows;

	private ReticleManager ReticleMgr;

	public Texture2D None;

	public Vector3 offset;

	public bool clampToScreen;

	public float clampBorderSize;

	public bool useMainCamera;

	public Camera cameraToUse;

	private Camera cam;

	private Transform thisTransform;

	private Transform camTransform;

	public virtual void FixedUpdate()
	{
		// ReticleMgr comes from Start, which must have found a ReticleManager in the scene.
		target = ReticleMgr.getTargetTransform();
		if (target == null)
		{
			thisTransform.position = new Vector3(-1, -1, 0);
		}
		if (target != null)
		{
			if (clampToScreen)
			{
				// Working in camera space lets z be forced to at least 1, so a target behind at
				// local (3, 0, -10) becomes (3, 0, 1) and projects past the right edge instead of
				// appearing mirrored.
				Vector3 relativePosition = Camera.main.transform.InverseTransformPoint(target.position);
				// OutOfWindows still holds the previous step's CheckArrow result. The texture is
				// reset to None before CheckArrow may choose an arrow again.
				if (OutOfWindows)
				{
					target = null;
					guiTexture.texture = None;
				}
				relativePosition.z = Mathf.Max(relativePosition.z, 1f);
				var main = Camera.main;
				var camTransTemp = main.transform;
				// Here offset is added in camera space, while the unclamped branch adds it in
				// world space.
				thisTransform.position = main.WorldToViewportPoint(camTransTemp.TransformPoint(relativePosition + offset));
				CheckArrow();
				// Clamping happens after CheckArrow so the arrow is chosen from the true position;
				// with clampBorderSize 0.05, an x of 1.4 becomes 0.95.
				thisTransform.position = new Vector3(Mathf.Clamp(thisTransform.position.x, clampBorderSize, 1f - clampBorderSize), Mathf.Clamp(thisTransform.position.y, clampBorderSize, 1f - clampBorderSize), thisTransform.position.z);
			}
			else
			{
				thisTransform.position = Camera.main.WorldToViewportPoint(target.position + offset);
			}
		}
	}

	public virtual void CheckArrow()
	{
		// Arrows is read clockwise from the top: 0 top, 1 top-right, 2 right, 3 bottom-right, 4
		// bottom, 5 bottom-left, 6 left and 7 top-left, so it needs at least eight entries.
		OutOfWindows = false;
		// Sides are tested left, right, top, bottom, and later matches overwrite earlier ones, so
		// corners take the top or bottom texture. For example, (-0.2, 0.5) gives Arrows[6], while
		// (-0.2, 1.3) ends with Arrows[7].
		if (!(thisTransform.position.x >= 0))
		{
			OutOfWindows = true;
			transform.localScale = new Vector3(0.15f, 0.15f);
			if (!(thisTransform.position.y <= 0.67f))
			{
				guiTexture.texture = Arrows[7];
			}
			if (!(thisTransform.position.y <= 0.33f))
			{
				if (!(thisTransform.position.y >= 0.68f))
				{
					guiTexture.texture = Arrows[6];
				}
			}
			if (!(thisTransform.position.y <= -5))
			{
				if (!(thisTransform.position.y >= 0.34f))
				{
					guiTexture.texture = Arrows[5];
				}
			}
		}
		if (!(thisTransform.position.x <= 1))
		{
			OutOfWindows = true;
			transform.localScale = new Vector3(0.15f, 0.15f);
			if (!(thisTransform.position.y <= 0.67f))
			{
				guiTexture.texture = Arrows[1];
			}
			if (!(thisTransform.position.y <= 0.33f))
			{
				if (!(thisTransform.position.y >= 0.68f))
				{
					guiTexture.texture = Arrows[2];
				}
			}
			if (!(thisTransform.position.y <= 0))
			{
				if (!(thisTransform.position.y >= 0.34f))
				{
					guiTexture.texture = Arrows[3];
				}
			}
		}
		if (!(thisTransform.position.y <= 1))
		{
			OutOfWindows = true;
			transform.localScale = new Vector3(0.15f, 0.15f);
			if (!(thisTransform.position.x <= 0.8f))
			{
				guiTexture.texture = Arrows[1];
			}
			if (!(thisTransform.position.x <= 0.2f))
			{
				if (!(thisTransform.position.x >= 0.79f))
				{
					guiTexture.texture = Arrows[0];
				}
			}
			if (!(thisTransform.position.x <= -5))
			{
				if (!(thisTransform.position.x >= 0.19f))
				{
					guiTexture.texture = Arrows[7];
				}
			}
		}
		if (!(thisTransform.position.y >= 0))
		{
			OutOfWindows = true;
			transform.localScale = new Vector3(0.15f, 0.15f);
			if (!(thisTransform.position.x <= 0.8f))
			{
				guiTexture.texture = Arrows[3];
			}
			if (!(thisTransform.position.x <= 0.2f))
			{
				if (!(thisTransform.position.x >= 0.79f))
				{
					guiTexture.texture = Arrows[4];
				}
			}
			if (!(thisTransform.position.x <= 0))
			{
				if (!(thisTransform.position.x >= 0.19f))
				{
					guiTexture.texture = Arrows[5];
				}
			}
		}
	}

	public virtual bool isOutOfScreen()
	{
		// This is the result of the most recent CheckArrow call, which runs only while
		// clampToScreen is set.
		return OutOfWindows;
	}
}
