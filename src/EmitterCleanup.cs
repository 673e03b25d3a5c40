/// <summary>
/// Waits timeOut seconds after Start, then stops emission on the first particle emitter found on
/// this object or its children, detaches the children and destroys its own GameObject.
/// </summary>
[System.Serializable]
public class EmitterCleanup : UnityEngine.MonoBehaviour
{
    public float timeOut;

    public EmitterCleanup()
    {
        timeOut = 15f;
    }

    public virtual void Start()
    {
        Invoke("Kill", timeOut);
    }

    public virtual void Kill()
    {
        UnityEngine.ParticleEmitter particleEmitter = (UnityEngine.ParticleEmitter)this.GetComponentInChildren(typeof(UnityEngine.ParticleEmitter));

        if (particleEmitter)
        {
            particleEmitter.emit = false;
        }

        // Detaching first keeps the children in the scene when this GameObject is destroyed on the
        // next line.
        this.transform.DetachChildren();
        UnityEngine.Object.Destroy(this.gameObject);
    }

    public virtual void Main()
    {
    }
}
