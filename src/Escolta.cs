/*
 * Orbits this object around the target about world up, grados/10 degrees per second.
 */
using UnityEngine;

public class Escolta : MonoBehaviour {
    public int grados = 10;
    public Transform target;


    void Update()
    {
        if (target == null) return;
        transform.RotateAround(target.position, Vector3.up, grados*Time.deltaTime/10);
    }
}
