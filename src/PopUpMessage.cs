/*
 * Displays Message in a GUI box near the top of the screen and destroys its GameObject TimeOut
 * seconds after Start.
 */
using UnityEngine;

[System.Serializable]
public class PopUpMessage : MonoBehaviour {
	
	public string Message = string.Empty;
	
	public float TimeOut;
	
	public virtual void Start()
	{	
		 transform.position = new Vector3(0.3f, 0.5f, 1.0f);

		Invoke("Kill",TimeOut);
	}
	
	public virtual void Kill()
	{
		Destroy (gameObject);
	}
	
	virtual public void setMessage(string Text)
	{
		Message = Text;
	}
	
	public virtual void Update()
	{
		
	
		
	}
	
	public virtual void OnGUI()
	{
		// Only x and y of this Rect are kept, because width and height are replaced next. The
		// result is a 300 by 400 area whose left edge is 150 pixels left of screen centre.
		Rect r = new Rect(Screen.width/2-150, 200, 100, 100);
		
		
		r.width = 300;
		r.height = 400;
		
		GUILayout.BeginArea(r);
		
			GUILayout.Box("\n" + Message+"\n");
			
		GUILayout.EndArea();

	}
	virtual public void Main() { } 
	}
