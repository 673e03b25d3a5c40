using UnityEngine;

/// <summary>
/// Jitters the camera while shake is above zero. With decreaseFactor 1, a shake of 2 lasts about
/// two seconds.
/// </summary>
[System.Serializable] public class CameraShake : MonoBehaviour {
	public Camera cameras;
	public float shake;
	public float shakeAmount = 0.7f;
	public float decreaseFactor = 1.0f;
	private Vector3 restPosition;

	public virtual void Start () {
		restPosition = cameras.transform.localPosition;
	}

	public virtual void Update () {
		if (shake <= 0) {
			shake = 0;
		} else {
			// The jitter is about the camera's rest position, which it takes again when the shake ends.
			cameras.transform.localPosition = restPosition + Random.insideUnitSphere * shakeAmount;
			shake -= Time.deltaTime * decreaseFactor;
			if (shake <= 0) cameras.transform.localPosition = restPosition;
		}
	}
}
