using UnityEngine;

[System.Serializable]
public class GameMusic : MonoBehaviour {

    // Static singleton instance that can be accessed from other scripts as GameMusic.GetInstance

    private static GameMusic instance;
	/// <summary>
	/// Returns null until some GameMusic has run Awake.
	/// </summary>
	public static GameMusic GetInstance() { return instance; } //Como un getter

	#region Awake()
	// On scene load
	// "Play music only once" checks if an instance of the music already exists when a new scene is loaded and if so, destroys the new music object.
	public virtual void Awake()
    {
		//if there is already an instance of this object and it isn't this instance destroy this object.
        if (instance != null && instance != this)
            Destroy(this.gameObject);
        else //else set this instance as the instance.
        {
            instance = this;
            DontDestroyOnLoad(this.gameObject);
        }
     }
     #endregion
	
     #region audioMute()
	 //Mutear o desmutear
	public virtual void audioMute(bool val)
	{
		 // Play restarts the track on every call, delayed by 44100 samples, one second at 44.1
		 // kHz; both mute and unmute restart it.
		 audio.Play(44100);  //delay in samples
		 audio.mute = val;
		
	}
	#endregion
}
