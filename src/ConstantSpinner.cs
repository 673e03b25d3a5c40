/// <summary>
/// Turns its object about its local up axis at a fixed 50 degrees per second.
/// </summary>
[System.Serializable]
public class ConstantSpinner : UnityEngine.MonoBehaviour
{
    public ConstantSpinner()
    {
    }

    public virtual void Update()
    {
        transform.Rotate(UnityEngine.Vector3.up * UnityEngine.Time.deltaTime * 50);
    }

    public virtual void Main()
    {
    }
}
