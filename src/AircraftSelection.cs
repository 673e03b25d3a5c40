/*
 * Activates only the child whose position matches the chosen index, deactivating the rest, and
 * stores that index in the scene's AircraftSetting; Start applies currentAircraft.
 */
using System;

[Serializable]
public class AircraftSelection : UnityEngine.MonoBehaviour
{
    public int currentAircraft;

    private AircraftSetting aSetting;

    public virtual void Start()
    {
        this.aSetting = (AircraftSetting)UnityEngine.Object.FindObjectOfType(typeof(AircraftSetting));
        this.SelectAircraft(this.currentAircraft);
    }

    public virtual void Update()
    {
    }

    public virtual void SelectAircraft(int index)
    {
        for (int i = 0; i < this.transform.childCount; i++)
        {
            if (i == index)
                this.transform.GetChild(i).gameObject.SetActiveRecursively(true);
            else
                this.transform.GetChild(i).gameObject.SetActiveRecursively(false);
        }
        // An index past the last child hides all children yet is still stored.
        this.aSetting.setAircraft(index);
    }
}
