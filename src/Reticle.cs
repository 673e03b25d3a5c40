/*
 * This marks one enemy with a GUITexture that tracks its viewport position, and it is the reticle
 * type that ReticleManager creates and drives. SetLocker switches it among Normal, Tracked and
 * ONLocked. ONLocked makes OnGUI glide a drawn box from the screen centre toward the enemy until
 * it settles within 20 pixels, and the state then becomes Locked. FixedUpdate removes the reticle
 * when its enemy transform no longer exists.
 */
using System;
using UnityEngine;

[Serializable]
public class Reticle : MonoBehaviour
{
	public Texture2D NormalLocker;

	public Texture2D TrackedLocker;

	public Texture2D LockedLocker;

	public Transform parentObject;

	private string LockerState;

	private Vector3 velocity;

	public float smoothTime;

	public float smooth;

	public bool LockBool;

	public Vector3 LookedPos;

	public Reticle()
	{
		LockerState = "Normal";
		velocity = Vector3.zero;
		smoothTime = 0.5f;
		smooth = 1f;
	}

	public virtual void setParent(Transform parent)
	{
		parentObject = parent;
	}

	public virtual void Start()
	{
	}

	public virtual void FixedUpdate()
	{
		if (parentObject == null)
		{
			// Kill only queues destruction, so the null check below still guards the rest of this
			// call.
			Kill();
		}
		if (Camera.main != null && parentObject != null)
		{
			Vector3 viewportPoint = Camera.main.WorldToViewportPoint(parentObject.position);
			// z is the depth from the camera. A value of zero or less means the enemy is behind
			// it, and the marker keeps its last position.
			if (viewportPoint.z > 0)
			{
				transform.position = viewportPoint;
			}
		}
	}

	public virtual void Kill()
	{
		Destroy(gameObject);
	}

	public virtual Transform getParent()
	{
		return parentObject;
	}

	public virtual void SetGuiTexture(Texture2D texture)
	{
		guiTexture.texture = texture;
	}

	public virtual Vector3 getCamPosition()
	{
		Vector3 result = new Vector3(0, 0, -1);
		// Once the followed enemy is gone this returns a point behind the camera, which counts as
		// off screen.
		if (!parentObject)
		{
			return result;
		}
		return Camera.main.WorldToViewportPoint(parentObject.position);
	}

	public virtual void SetLocker(string state)
	{
		if (state == "Normal")
		{
			guiTexture.texture = NormalLocker;
			LockerState = "Normal";
			LookedPos = new Vector3(Screen.width / 2, Screen.height / 2, 1);
			LockBool = false;
		}
		if (state == "Tracked")
		{
			guiTexture.texture = TrackedLocker;
			LockerState = "Tracked";
			LookedPos = new Vector3(Screen.width / 2, Screen.height / 2, 1);
			LockBool = false;
		}
		if (state == "Locked")
		{
			// While the glide runs, further Locked requests leave LookedPos where it is.
			if (!(LockerState == "ONLocked"))
			{
				LockBool = true;
				LookedPos = new Vector3(Screen.width / 2, Screen.height / 2, 1);
				LockerState = "ONLocked";
			}
		}
	}

	public virtual string getLockerState()
	{
		return LockerState;
	}

	public virtual void OnGUI()
	{
		// Nothing is drawn once the followed enemy is gone.
		if (LockBool && parentObject)
		{
			Vector3 screenPoint = Camera.main.WorldToScreenPoint(parentObject.position);
			float guiY = screenPoint.y;
			// This flips y from screen space, where it grows upward, to GUI space, where it grows
			// downward.
			guiY = Screen.height - guiY;
			screenPoint.y = guiY;
			if (!(screenPoint.z < 0))
			{
				LookedPos.z = 0;
				screenPoint.z = 0;
				// Both z values are set to zero so the glide runs in screen x and y only. velocity
				// keeps SmoothDamp's speed from one call to the next.
				LookedPos = Vector3.SmoothDamp(LookedPos, screenPoint, ref velocity, smoothTime);
				if (!(Vector2.Distance(LookedPos, screenPoint) > 20))
				{
					guiTexture.texture = LockedLocker;
					LockerState = "Locked";
					LockBool = false;
				}
				// The box is 40 by 30 pixels, with its corner 30 pixels up and to the left of
				// LookedPos.
				Rect position = new Rect(LookedPos.x - 30, LookedPos.y - 30, 40, 30);
				GUI.DrawTexture(position, LockedLocker);
			}
		}
	}

	/// <summary>
	/// This takes pixel coordinates, unlike the viewport coordinates that getCamPosition returns.
	/// </summary>
	public virtual bool isOutOfScreen(Vector2 pos)
	{
		return pos.x < 0 || pos.x > Screen.width || pos.y < 0 || pos.y > Screen.height;
	}

	/// <summary>
	/// This drops any lock, whether in progress or finished, and goes back to Tracked.
	/// ReticleManager calls it when the enemy leaves the screen.
	/// </summary>
	public virtual void recetLocker()
	{
		LookedPos = new Vector3(Screen.width / 2, Screen.height / 2, 1);
		guiTexture.texture = TrackedLocker;
		LockerState = "Tracked";
		LockBool = false;
	}
}
