[System.Serializable]
public class ObjectiveFlagged : UnityEngine.MonoBehaviour
{
    public bool OnFlagged;

    public ObjectiveFlagged()
    {
    }

    public virtual void setFlagged(bool state)
    {
        OnFlagged = state;
    }

    /// <summary>
    /// Stays false until setFlagged(true) is called; setFlagged(false) clears it.
    /// </summary>
    public virtual bool getFlagged()
    {
        return OnFlagged;
    }

    public virtual void Update()
    {
    }

    public virtual void Main()
    {
    }
}
