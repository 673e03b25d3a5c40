/// <summary>
/// Turns its object about its local up axis at RotationSpeed degrees per second.
/// </summary>
[System.Serializable]
public class ContinuousRotator : UnityEngine.MonoBehaviour
{
    public float RotationSpeed;

    public ContinuousRotator()
    {
        // The default is 4 degrees per second; a serialized value replaces it.
        RotationSpeed = 4;
    }

    public virtual void Update()
    {
        transform.Rotate(UnityEngine.Vector3.up, UnityEngine.Time.deltaTime * RotationSpeed);
    }

    public virtual void Main()
    {
    }
}
