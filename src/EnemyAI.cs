/*
 * Each frame sets isChasing to whether the first Player-tagged object is closer than seeDistance.
 */
using System;

[Serializable]
public class EnemyAI : UnityEngine.MonoBehaviour
{
    public bool isChasing;

    public float seeDistance;

    public EnemyAI()
    {
        this.seeDistance = 50;
    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        UnityEngine.GameObject[] players = UnityEngine.GameObject.FindGameObjectsWithTag("Player");
        UnityEngine.GameObject player = players[0];
        float distance = UnityEngine.Vector3.Distance(player.transform.position, this.transform.position);
        // Strict comparison: at exactly 50 units with the default range, isChasing is false.
        if (distance < this.seeDistance)
            this.isChasing = true;
        else
            this.isChasing = false;
    }
}
