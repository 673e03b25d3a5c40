/*
 * Shows BombLeft each frame once reloadTime has passed since the shot time set through setTime,
 * hiding it before that.
 */
using System;

[Serializable]
public class BombLeftShootTime : UnityEngine.MonoBehaviour
{
    public int reloadTime;

    public UnityEngine.GameObject BombLeft;

    private float lastShot;

    public BombLeftShootTime()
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
        // True once time exceeds lastShot + reloadTime; with the defaults 1 and -1 that threshold
        // is 0.
        return !(UnityEngine.Time.time <= (this.reloadTime + this.lastShot));
    }

    public virtual void setTime(float time)
    {
        this.lastShot = time;
    }

    public virtual void reloadBomb()
    {
        if (this.canShoot())
            this.BombLeft.SetActiveRecursively(true);
        else
            this.BombLeft.SetActiveRecursively(false);
    }
}
