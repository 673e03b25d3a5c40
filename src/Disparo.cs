using UnityEngine;

[System.Serializable] public class Disparo : MonoBehaviour {

	public Transform target;
	public Transform radar;
	public Transform ejeY;
	public Transform ejeX;
	public Rigidbody projectil;
    public float velocidadInicial = 500.0f;
    public float tiempoRecarga = 3.0f;
	public int cantidadMunicion = 40;

    private float ultimoDisparo = -1.0f;

	public Vector3 heading; 

	// Update is called once per frame
	public virtual void Update () {
		
		//si el radar fue destruido, o no fue asingado retorne
		if ((radar == null)){
            return;
        }
			
		
		//busca el script ingresado en radar en la variable local, el script contiene la posicion del objetivo detectado
		// The radar object must carry a DeteccionRadar, which supplies the target each frame.
		DeteccionRadar systemTarget = (DeteccionRadar) radar.GetComponent(@"DeteccionRadar");

		//toma el objetivo del script y lo asigna a target aqui en la clase disparo
		target = systemTarget.target;

		//si el objetivo no existe, significa que no tiene datos de un objetivo y retorna
		if ((target == null)){
            return;
        }
			
		//Vuelve todo el objeto en el eje Z hacia el objetivo
		transform.LookAt(target);
		
		//Adncueno la orientacion a y x para no rotar esos ejes
		heading = (target.position - transform.position);
		// Scaling by (1,0,1) drops the height, so ejeY only turns about the vertical axis; a
		// heading of (3,5,4) becomes (3,0,4).
		Vector3 xzMask = Vector3.right + Vector3.forward;
		Vector3 headingY = Vector3.Scale (heading,xzMask);

		//rota todo el objeto hacia el eje que mira Y y X
		ejeY.transform.rotation = Quaternion.LookRotation (headingY);

		//llama a la funcion disparar
		Disparar();

	}
	
	
	public virtual void LateUpdate () {

		// ejeX aims along the full heading, including height, after Update has set the yaw.
		ejeX.rotation = Quaternion.LookRotation(heading);

	}
	
	/// <summary>
	/// Fires at most once per tiempoRecarga seconds while ammo remains. ultimoDisparo starts at -1,
	/// so with the default 3 the first shot comes after time 2.
	/// </summary>
	public virtual void Disparar () {
        //Este condicional sirve para controlar que el objeto tiene un tiempo de recarga y siga habiendo municion disponible

        if ((Time.time > tiempoRecarga + ultimoDisparo) && cantidadMunicion > 0) {
            Rigidbody projectilCreado = (Rigidbody)Instantiate(projectil, transform.position, transform.rotation);

            // y dale velocidad al objeto creado, de acuerdo a la propulsion
            projectilCreado.velocity = transform.TransformDirection(new Vector3(0, 0, velocidadInicial));
            
            if (projectilCreado.GetComponent(typeof(Collider)) != null) {
                // The projectile ignores the turret root's collider so it does not hit its own
                // mount as it spawns.
                Physics.IgnoreCollision((Collider)projectilCreado.GetComponent(typeof(Collider)), transform.root.collider);
            }            

            // actualizamos el tiempo y la cantidad de municion

            ultimoDisparo = Time.time;
            // With 40 rounds and a 3 s reload, continuous fire empties the turret in about two
            // minutes.
            cantidadMunicion--;
		}
	}
}
