/// <summary>
/// Eases a marker object toward a point far ahead of the Player-tagged object's facing and places
/// this object at the marker's viewport position, destroying itself once no such object exists.
/// </summary>
[System.Serializable]
public class Mira : UnityEngine.MonoBehaviour
{
    private UnityEngine.GameObject target;

    public UnityEngine.GameObject gTexture;

    public float smooth;

    public Mira()
    {
        smooth = 5f;
    }

    public virtual void Start()
    {
        target = UnityEngine.GameObject.FindWithTag("Player");
    }

    public virtual void OnGUI()
    {
    }

    public virtual void FixedUpdate()
    {
        // Unity's bool test fails for a missing or destroyed target.
        if (!target) UnityEngine.Object.Destroy(gameObject);
        else
        {
            var fwd = target.transform.forward;
            // The distance scales with the physics step: a 0.02 step puts the point 3600 units
            // ahead.
            var pos = target.transform.position + fwd.normalized * (UnityEngine.Time.deltaTime * 180000);
            gTexture.transform.position = UnityEngine.Vector3.Lerp(gTexture.transform.position, pos, UnityEngine.Time.deltaTime * smooth);
            // Viewport coordinates span 0 to 1 across the main camera's view.
            transform.position = UnityEngine.Camera.main.WorldToViewportPoint(gTexture.transform.position);
        }
    }

    public virtual void Main()
    {
    }
}
