/*
 * Turns on a low-altitude sound and a red on-screen label whenever the object's world height is at
 * or below 100 units.
 */
using UnityEngine;

[System.Serializable]
public class AltitudeWarning : MonoBehaviour {
	
	public AudioSource AudioAltitude;
	#region Update()
	// Update is called once per frame
	public virtual void Update () {
		if(transform.position.y > 100)
		{
			AudioAltitude.enabled = false;
			AudioAltitude.playOnAwake = false;
			
			
		}
		else
		{
			// playOnAwake is set before the source is enabled, so the sound starts playing when it
			// is switched back on.
			AudioAltitude.playOnAwake = true;
			AudioAltitude.enabled = true;
			
		}
	}
	#endregion

	#region OnGUI()
	// To show LOW ALTITUDE function
    public virtual void OnGUI(){
		
		
		if(transform.position.y <= 100)
		{
			GUI.contentColor = Color.red;
            
			GUI.Label (new Rect ((Screen.width/2) - 42, Screen.height/ 5, 100, 30), "LOW ALTITUDE");
		}
  
	}	
	#endregion
}
