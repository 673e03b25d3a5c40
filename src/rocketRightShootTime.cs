/// <summary>
/// Mirrors the left-side timer for RocketRight, activating that object and its children once more
/// than reloadTime seconds separate Time.time from the value last passed to setTime, and
/// deactivating them otherwise, checked again every Update.
/// </summary>
[System.Serializable]
public class RocketRightShootTime : UnityEngine.MonoBehaviour
{
    public int reloadTime;
    public UnityEngine.GameObject RocketRight;
    private float lastShot;

    public RocketRightShootTime()
    {
        reloadTime = 1;
        // With reloadTime 1, the initial value of -1 means the rocket becomes available once
        // Time.time passes 0.
        lastShot = -1f;
    }

    public virtual void Update()
    {
        reloadRocket();
    }

    public virtual bool canShoot()
    {
        // The rocket is available only when Time.time is strictly greater than reloadTime +
        // lastShot.
        return !(UnityEngine.Time.time <= (this.reloadTime + lastShot));
    }

    public virtual void setTime(float time)
    {
        lastShot = time;
    }

    public virtual void reloadRocket()
    {
        if (canShoot())
        {
            RocketRight.SetActiveRecursively(true);
        }
        else
        {
            RocketRight.SetActiveRecursively(false);
        }
    }

    public virtual void Main()
    {
    }
}
