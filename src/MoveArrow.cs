[System.Serializable]
public class MoveArrow : UnityEngine.MonoBehaviour
{
    public UnityEngine.Vector3 targetA;

    public UnityEngine.Vector3 targetB;

    public float speed;

    public MoveArrow()
    {
        speed = 0.1f;
    }

    public virtual void Update()
    {
        // Both ends are set once, about the starting position, so the arrow bobs about a fixed point.
        if (targetA == targetB)
        {
            targetA = transform.position + new UnityEngine.Vector3(0, 0.02f, 0);
            targetB = transform.position + new UnityEngine.Vector3(0, -0.02f, 0);
        }
        // Gives lerp in 0..1 with a period of 1/speed seconds, so 10 seconds at 0.1.
        var lerp = UnityEngine.Mathf.Cos(UnityEngine.Time.time * speed * 2 * UnityEngine.Mathf.PI) * 0.5f + 0.5f;
        transform.position = targetA * lerp + targetB * (1 - lerp);
    }

    public virtual void Main()
    {
    }
}
