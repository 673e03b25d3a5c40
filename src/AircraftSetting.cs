/*
 * Holds the last chosen aircraft index in a static field; Awake marks this object to persist
 * across scene loads.
 */
using System;

[Serializable]
public class AircraftSetting : UnityEngine.MonoBehaviour
{
    public static int currentAircraft;

    public virtual void Awake()
    {
        UnityEngine.Object.DontDestroyOnLoad(this);
    }

    public virtual void Update()
    {
    }

    public virtual void setAircraft(int val)
    {
        AircraftSetting.currentAircraft = val;
    }
}
