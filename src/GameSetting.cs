using UnityEngine;

[System.Serializable]
public class GameSetting : MonoBehaviour {
	
	public  GameObject[] Aircrafts; //Array de jugadores, en el ORDEN del menú de selección (Dentro de la scene hay un objeto GameSetting)
	public int currentAircraft = 1;
	private AircraftSelection aSelection; //Instancia del objeto AircraftSelection 
	public bool inEditorSelection = false;  //se usa para elegir el avion
	public int inEditorJet = 0; //avion con el que se empieza la partida
	public virtual void Awake()
	{
		Screen.showCursor=false;
		// aSelection is looked up here but is not used anywhere in this class.
		aSelection = (AircraftSelection)FindObjectOfType(typeof(AircraftSelection));
		
		// Index into Aircrafts, so it must stay below Aircrafts.Length or Instantiate throws; the
		// array order has to match the selection menu.
		currentAircraft= AircraftSetting.currentAircraft;	//el campo "currentAircraft" esta en los Script Game Settings
		
		// Music may be missing when the scene is started directly; the null check keeps Awake from
		// throwing.
		GameMusic GM = (GameMusic)FindObjectOfType(typeof(GameMusic));
		if( GM != null )
		GM.audioMute(true); //Se quita el sonido de la P12-2 como fondo
		

		// inEditorSelection overrides the menu choice so a chosen jet can be tested in the editor
		// without going through the menu.
		if(!inEditorSelection)
		Instantiate(Aircrafts[currentAircraft],transform.position,transform.rotation); //Se instancia el avion que llegase del menú
		else
		Instantiate(Aircrafts[inEditorJet],transform.position,transform.rotation);
		
	}

	#region Update()
	public virtual void Update () {
	}
	#endregion

}
