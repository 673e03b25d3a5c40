/*
 * While v is held, the main camera's field of view narrows by one degree per frame down to
 * ZoomMin. Releasing v snaps it back to ZoomMax.
 */
using System;
using UnityEngine;

[Serializable]
public class ZoomScript : MonoBehaviour
{
	public int ZoomMax;
	public int ZoomMin;
	public ZoomScript()
	{
		ZoomMax = 60;
		ZoomMin = 16;
	}

	public virtual void Update()
	{
		if (Input.GetKey("v"))
		{
			Camera.main.fieldOfView = Camera.main.fieldOfView - 1;
			if (!(Camera.main.fieldOfView > ZoomMin))
			{
				Camera.main.fieldOfView = ZoomMin;
			}
		}
		if (Input.GetKeyUp("v"))
		{
			Camera.main.fieldOfView = ZoomMax;
		}
	}
}
