/// <summary>
/// Fades a GUITexture out by lowering its alpha from tiempo toward zero.
/// </summary>
[System.Serializable]
public class FadeOutImage : UnityEngine.MonoBehaviour
{
    public float tiempo;

    public UnityEngine.GUITexture imagen;

    public FadeOutImage()
    {
        tiempo = 0.5f;
    }

    public virtual void Update()
    {
        // The step is per frame, not per second: starting at 0.5, alpha reaches 0 after 100
        // frames.
        tiempo -= 0.005f;
        if (!(tiempo > 0)) tiempo = 0;
    }

    public virtual void OnGUI()
    {
        // Color is a struct, so it is copied, edited and assigned back.
        var color = imagen.color;
        color.a = tiempo;
        imagen.color = color;
    }

    public virtual void Main()
    {
    }
}
