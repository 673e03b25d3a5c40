/*
 * On Start, raises the ObejctiveFlags count of the scene's MissionManager by one when a
 * MissionManager is found.
 */
using System;

[Serializable]
public class Alighator_Init : UnityEngine.MonoBehaviour
{
    private MissionManager MissionMgr;

    public bool addToMissionMgr;

    public virtual void Update()
    {
    }

    public virtual void Start()
    {
        this.MissionMgr = (MissionManager)UnityEngine.Object.FindObjectOfType(typeof(MissionManager));
        if (this.MissionMgr != null)
            this.MissionMgr.ObejctiveFlags = this.MissionMgr.ObejctiveFlags + 1;
    }
}
