using UnityEngine;

[System.Serializable] public class DeteccionRadar : MonoBehaviour {

	public float rangoDeteccion = 300.0f;
	
	public Transform target;

	// Update is called once per frame
	public virtual void Update () {
		//destruye el radar
		if (Input.GetKeyDown (@"t"))
        Destroy (GameObject.Find (@"/Radar"));

		//busca en la escena y le asigna al objetivo al gameobject con el tag player
		GameObject player = GameObject.FindWithTag(@"Player");
		// The target is refreshed every frame from the Player tag and becomes null when none
		// exists.
		target = player ? player.transform : null;

		//si no se desttrullo el radar, se inicia
		if (target == null){
            return;
        }

	}

	/// <summary>
	/// Needs a non-null target. The check is inclusive, so a distance of exactly rangoDeteccion
	/// counts as in range.
	/// </summary>
	public virtual bool ObjetivoEnRango ()
	{
		//si la distancia al objetivo es menor al rango de deteccion inicial tomara como verdadero
		return ((Vector3.Distance (transform.position, target.position)) <= rangoDeteccion) ? true : false;
	}
}
