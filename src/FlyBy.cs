/*
 * Keeps an object flying around the Player-tagged object. Start and Reposicionar place it at the
 * player's position, offset by distanciaZ and distanciaX. Update moves it forward at velocidad
 * units per second while turning it to face the player, and puts it back at the offset once it
 * strays beyond distanciaMax.
 */
using UnityEngine;


//Vuelan alrededor del jugador
[System.Serializable]
public class FlyBy : MonoBehaviour {
	
	//posicion relativa a la que se crean los enemigos (respecto del player)
	public  int distanciaZ = 200; 
	public  int distanciaX = 60;
	public  int distancia;
	public  int distanciaMax = 200;
	
	public  Transform target; 
	public int velocidad = 190;

	#region Start()
	// Use this for initialization
	public virtual void Start () {
		target = GameObject.FindWithTag("Player").transform;
		transform.position= target.transform.position;
		var Sum = transform.position.z + distanciaZ;
        var TempVect = transform.position;
        TempVect.z = Sum;
        transform.position = TempVect;

		Sum = transform.position.x + distanciaX;
        TempVect = transform.position;
        TempVect.x = Sum;
        transform.position = TempVect;
	}

	#endregion

	#region Update()
	// Update is called once per frame
	public virtual void Update () {
		transform.Translate(Vector3.forward * Time.deltaTime * velocidad);

		// The distance is truncated to int, so 200.9 counts as 200 and does not exceed the default
		// distanciaMax.
		distancia = (int)Vector3.Distance(target.position,  transform.position);
		if(distancia > distanciaMax)
		Reposicionar(); 
		// Facing the player after moving makes the next frame's forward step head toward it.
		transform.LookAt(target);
	
	}
	#endregion

	#region Reposicionar()
	public virtual  void  Reposicionar (){

		transform.position= target.transform.position;
		var Sum = transform.position.z + distanciaZ;
        var TempVect = transform.position;
        TempVect.z = Sum;
        transform.position = TempVect;

		Sum = transform.position.x + distanciaX;
        TempVect = transform.position;
        TempVect.x = Sum;
        transform.position = TempVect;
	}
	#endregion

}
