/*
 * Once the Player-tagged target found on Start is within rango, Update faces it, yaws ejeY in the
 * horizontal plane and tries to fire; LateUpdate then pitches ejeX along the full heading. Shots
 * need tiempoRecarga elapsed and ammunition left.
 */
using System;

[Serializable]
public class TorretaConDisparo_Gepard : UnityEngine.MonoBehaviour
{
    public float rango;

    public UnityEngine.Transform target;

    public UnityEngine.Transform ejeY;

    public UnityEngine.Transform ejeX;

    public UnityEngine.Rigidbody projectil;

    public float velocidadInicial;

    public float tiempoRecarga;

    public int cantidadMunicion;

    private float ultimoDisparo;

    public UnityEngine.Vector3 heading;

    public TorretaConDisparo_Gepard()
    {
        this.rango = 30f;
        this.velocidadInicial = 500f;
        this.tiempoRecarga = 0.5f;
        this.cantidadMunicion = 40;
        this.ultimoDisparo = -1f;
    }

    public virtual void Start()
    {
        if (UnityEngine.GameObject.FindWithTag("Player") != null)
            this.target = UnityEngine.GameObject.FindWithTag("Player").transform;
    }

    public virtual void Update()
    {
        if (this.target == null)
            return;
        if (!this.ObjetivoEnRango())
            return;
        this.transform.LookAt(this.target);
        this.heading = this.target.position - this.transform.position;
        // Scaling by (1,0,1) drops the vertical part: heading (3,4,5) becomes (3,0,5), so ejeY
        // only yaws.
        UnityEngine.Vector3 planoHorizontal = UnityEngine.Vector3.right + UnityEngine.Vector3.forward;
        UnityEngine.Vector3 direccionPlana = UnityEngine.Vector3.Scale(this.heading, planoHorizontal);
        this.ejeY.transform.rotation = UnityEngine.Quaternion.LookRotation(direccionPlana);
        this.Disparar();
    }

    public virtual void LateUpdate()
    {
        // heading keeps its last value while the target is out of range, so ejeX holds its aim;
        // zero is skipped because LookRotation needs a direction.
        if (this.heading != UnityEngine.Vector3.zero)
            this.ejeX.rotation = UnityEngine.Quaternion.LookRotation(this.heading);
    }

    public virtual bool ObjetivoEnRango()
    {
        return UnityEngine.Vector3.Distance(this.transform.position, this.target.position) <= this.rango;
    }

    public virtual void Disparar()
    {
        // With tiempoRecarga 0.5 and a shot at time 10, the next shot waits until time passes
        // 10.5.
        if (UnityEngine.Time.time <= (this.tiempoRecarga + this.ultimoDisparo) || this.cantidadMunicion <= 0)
            return;
        UnityEngine.Rigidbody bala = (UnityEngine.Rigidbody)UnityEngine.Object.Instantiate(this.projectil, this.transform.position, this.transform.rotation);
        // Velocity is velocidadInicial along this object's forward axis, which LookAt aimed at the
        // target.
        bala.velocity = this.transform.TransformDirection(new UnityEngine.Vector3(0f, 0f, this.velocidadInicial));
        if (bala.GetComponent(typeof(UnityEngine.Collider)) != null)
        {
            // Stops the projectile hitting the parent's collider.
            UnityEngine.Physics.IgnoreCollision(bala.collider, this.transform.parent.collider);
        }
        this.ultimoDisparo = UnityEngine.Time.time;
        this.cantidadMunicion = this.cantidadMunicion - 1;
    }
}
