/*
 * Every frame, BombRight is activated if reloadTime seconds have elapsed since the time last
 * passed to setTime, else deactivated.
 */
using System;

[Serializable]
public class BombRightShootTime : UnityEngine.MonoBehaviour
{
    public int reloadTime;

    public UnityEngine.GameObject BombRight;

    private float lastShot;

    public BombRightShootTime()
    {
        this.reloadTime = 1;
        this.lastShot = -1f;
    }

    public virtual void Update()
    {
        this.reloadBomb();
    }

    public virtual bool canShoot()
    {
        // Strictly greater: a shot at time 5 with reloadTime 1 keeps the bomb hidden until time
        // passes 6.
        return !(UnityEngine.Time.time <= (this.reloadTime + this.lastShot));
    }

    public virtual void setTime(float time)
    {
        this.lastShot = time;
    }

    public virtual void reloadBomb()
    {
        if (this.canShoot())
            this.BombRight.SetActiveRecursively(true);
        else
            this.BombRight.SetActiveRecursively(false);
    }
}
