using UnityEngine;
using System.Collections;

public class QuitConfirmation : MonoBehaviour {
	public GUIStyle customButton;
	public GUISkin customSkin;
	public AudioSource Sonido;


	// A new press is needed, so the Escape still held from the screen before does not leave at once.
	void  Update (){
		if(Input.GetKeyDown("escape"))
			Application.LoadLevel("Menu Principal");
	}
	
	void  OnGUI (){
		GUI.skin = customSkin;		
		
		Screen.showCursor = true;
			
		// Yes and No flank the centre 13 px apart; at 1280 wide, No spans 546–633 and Yes starts
		// at 646.
		if(GUI.Button( new Rect((Screen.width + 13) / 2, (Screen.height + 50) / 2, 86, 50), " ", "Yes"))
		{
			StartCoroutine(Salir());
		}
		if (GUI.Button( new Rect((Screen.width - 187) / 2, (Screen.height + 50) / 2, 87, 50), " ", "No"))
		{
			StartCoroutine(Volver());
		}
	}
	
	IEnumerator  Salir (){
		Sonido.Play();	    
		// The half-second wait lets the click play before the scene changes.
		yield return new WaitForSeconds (0.5f);	    
		Application.LoadLevel("Menu Credits");	
		// Quitting waits for the click and the credits load above.
		Application.Quit();
	}
	
	IEnumerator  Volver (){
		Sonido.Play();	    
		yield return new WaitForSeconds (0.5f);	    
		Application.LoadLevel("Menu Principal");	
	}
}
