/*
 * On Start, finds the AIManager and schedules four timed callbacks at 2, 10, 20 and 30 seconds.
 * The first three each spawn a PUMessage copy and give its WriterMachine a line of control help;
 * the fourth does nothing. Run sets isActiveBool three seconds later through Execute, and isActive
 * reports it. The add methods forward spawn requests to the AIManager.
 */
using UnityEngine;

[System.Serializable]
public class Objective : MonoBehaviour {
	
	public GameObject PUMessage ;
	
	private AIManager AImanager;

	public bool isActiveBool;

	public Objective()
	{		
	}
	
	public virtual void Start () {
		// If the scene has no AIManager, FindObjectOfType returns null and the add methods throw
		// when called.
		AImanager = (AIManager)FindObjectOfType(typeof(AIManager));
		// Invoke finds methods by their name string, so renaming an addMessage method silently
		// drops its scheduled call.
		Invoke ("addMessage1", 2);
		Invoke ("addMessage2", 10);
		Invoke ("addMessage3", 20);
		Invoke ("addMessage4", 30);
	}
	
	public virtual void Update () {
	
	}

	public virtual void Run()
	{
		Invoke ("Execute", 3) ;
	}

	public virtual void Execute()
	{
		isActiveBool = true;
	}

	public virtual bool isActive()
	{
		return isActiveBool;
	}

	public virtual void addUav()
	{			
		AImanager.addUav01 (true);
	}
	public virtual void addCyclop()
	{
		AImanager.addCyclop (true);
	}

	public virtual void addAlighator()
	{
		AImanager.addAlighator(true, transform.position);		
	}

	public virtual void addMessage1()
	{

		GameObject popUp = (GameObject)Instantiate(PUMessage, transform.position, transform.rotation);
		// The PUMessage prefab is expected to carry a WriterMachine, which types the given text
		// out letter by letter.
		WriterMachine writerMachine = (WriterMachine)popUp.GetComponent(typeof(WriterMachine));
		writerMachine.setMessage ("\n" + "Controls:"+"\n"+"Up,Down,Left,Right : Move"+"\n"+"W,S : Throttle/AirBrake"+"\n");
    }

	public virtual void addMessage2()
	{
		
		GameObject popUp = (GameObject)Instantiate(PUMessage, transform.position, transform.rotation);
		WriterMachine writerMachine = (WriterMachine)popUp.GetComponent(typeof(WriterMachine));
        writerMachine.setMessage ("Space : Fire" + "\n");
    }

	public virtual void addMessage3()
	{
		
		GameObject popUp = (GameObject)Instantiate(PUMessage, transform.position, transform.rotation);
		WriterMachine writerMachine = (WriterMachine)popUp.GetComponent(typeof(WriterMachine));
        writerMachine.setMessage ("1,2 : Select Weapon" + "\n");
    }

	public virtual void addMessage4()
	{
    }

	virtual public void Main() { } 
}
