using System;
using Boo.Lang;
using Boo.Lang.Runtime.DynamicDispatching;
using UnityScript.Lang;
using UnityEngine;
using Object = UnityEngine.Object;
using System.Runtime.CompilerServices;

[Serializable]
public class GatlingGun : MonoBehaviour
{
    public AudioSource GatlingA;
    public AudioSource GatlingB;
    public AudioSource GatlingC;
    public virtual void Update()
    {
        if (Input.GetKey("left shift"))
        {
            // BroadcastMessage reaches this object and all its children, once per frame while
            // held; each MachineGun.Fire below keeps to its own fireRate.
            base.BroadcastMessage("Fire");
        }
        if (Input.GetKeyUp("left shift"))
        {
            GatlingA.Stop();
            GatlingB.Play();
        }
        if (Input.GetKeyDown("left shift"))
        {
            // Stopping first restarts the loop from its start instead of continuing mid-clip.
            GatlingA.Stop();
            GatlingC.Play();
            GatlingA.Play();
        }
    }
    public virtual void Main()
    {
    }
}
