using UnityEngine;

[System.Serializable]
public class WriterMachine : MonoBehaviour {
	
	public string Message = string.Empty;
	
	public float TimeOut;

	public string WriterMachineText = string.Empty;

	private int numLetter;

	public float letterTime = 0.005f;

	private float spaceTime;

	private float WriterTime ;

	private float lastShot =- 1f;

	public WriterMachine()
	{
		// The value is taken from the field default, 0.005 × 20 = 0.1 s. Inspector edits to
		// letterTime are applied after the constructor and do not change it.
		spaceTime = letterTime * 20;
	}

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
		WiterMachine();
	}
	
	/// <summary>
	/// Types the next letter of Message into WriterMachineText once letterTime has passed since the
	/// last one, or spaceTime after a space, and stops at the end of Message.
	/// </summary>
	public virtual void WiterMachine()
	{
		if (numLetter >= Message.Length) return;
		WriterTime = Time.time;
		float wait = (numLetter > 0 && Message[numLetter - 1] == ' ') ? spaceTime : letterTime;
		if (WriterTime - lastShot < wait) return;
		WriterMachineText += Message[numLetter];
		numLetter++;
		lastShot = WriterTime;
	}
	
	public virtual void OnGUI()
	{
		Rect r = new Rect(Screen.width/2-150, 120, 100, 100);
				
		r.width = 300;
		r.height =1400;
		
		GUILayout.BeginArea(r);
		
			// The box shows WriterMachineText, not Message.
			GUILayout.Box("\n" + WriterMachineText + "\n");
			
		GUILayout.EndArea();
		
	}
	virtual public void Main() { } 
	}
