/// <summary>
/// Attaches to an object but does nothing in any callback.
/// </summary>
[System.Serializable]
public class EmptyBehaviour : UnityEngine.MonoBehaviour
{
    public EmptyBehaviour()
    {
    }

    public virtual void Awake()
    {
    }

    public virtual void Main()
    {
    }
}
