/*
 * Shows a full-screen alarm overlay while ShowAlarm is set. The overlay flashes for one frame each
 * reloadTime interval, and the message image is drawn on every GUI pass.
 */
using UnityEngine;

[System.Serializable]
public class Missile_Alarm : MonoBehaviour {
	
	public Texture2D AlarmTexture;
	public Texture2D AlarmMessage;
	public float reloadTime = 1f;
	private float lastShot = -1f;
	public bool ShowAlarm = false;
	private bool bAlarm = false;
	
	public Missile_Alarm()
	{
		
	}
	
	public virtual void Start()
	{
		ShowAlarm=false;
	}
	
	public virtual void Update ()
	{
		
		// bAlarm is true only on a frame where more than reloadTime seconds have passed since the
		// last flash. With reloadTime 1, that means a one-frame flash about once per second.
		if( (Time.time - lastShot) > (reloadTime) )
		{
			bAlarm=true;
			lastShot = Time.time;
		}else{
			
			bAlarm=false;
		}				
	}
	
	public virtual void OnGUI()
	{
		if(ShowAlarm != false)
		{	
			if( bAlarm==true)
				GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height) , AlarmTexture);	
			
			GUI.DrawTexture(new Rect(Screen.width/2-AlarmMessage.width, Screen.height/2-AlarmMessage.height, Screen.width/3, Screen.height/3) , AlarmMessage);	
			
		}
	}
	
	virtual public void setActive(bool val)
	{
		ShowAlarm = val;
	}
	
	virtual public void Main() { } 
}
