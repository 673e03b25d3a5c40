/// <summary>
/// Detaches its object from its parent at start, so it sits at the scene root.
/// </summary>
[System.Serializable]
public class ResetParent : UnityEngine.MonoBehaviour
{
    public ResetParent()
    {
    }

    public virtual void Start()
    {
        transform.parent = null;
    }

    public virtual void Update()
    {
    }

    public virtual void Main()
    {
    }
}
