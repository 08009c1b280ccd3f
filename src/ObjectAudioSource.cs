using UnityEngine;

/// <summary>
/// This is meant to act as a placeholder for ambient sound effects
/// </summary>
public class ObjectAudioSource : MonoBehaviour {
	
	/// <summary>
	/// Passed by name to the audio manager; nothing is played here directly.
	/// </summary>
	public string audioName = "sfx_alarm";
	public bool startOn = false;
	/// <summary>
	/// Tracks only what this component asked for, so a stop is sent only after a successful play.
	/// </summary>
	private bool playing = false;
	
	void Awake()
	{
		// Awake runs before other objects' Start, so ScriptMain.instance may not exist yet, and
		// then nothing plays and playing stays false.
		if (startOn == true)
		{
			PlayAudioSource();
		}
	}
	
	// Use this for initialization
	void Start () {
	}
	
	/// <summary>
	/// Turns on the AudioSource
	/// </summary>
	public void PlayAudioSource()
	{
		if (ScriptMain.instance && ScriptMain.instance.managerAudio)
		{
			playing = true;
			ScriptMain.instance.managerAudio.PlayAudio(audioName);
		}
	}
	
	/// <summary>
	/// Turns off the AudioSource
	/// </summary>
	public void StopAudioSource()
	{
		StopAudioSource(false);
	}
	
	/// <summary>
	/// Turns off the AudioSource
	/// </summary>
	public void StopAudioSource(bool immediate)
	{
		if (ScriptMain.instance && ScriptMain.instance.managerAudio && playing == true)
		{
			playing = false;
			ScriptMain.instance.managerAudio.StopAudio(audioName, immediate);
		}
	}
	
	/// <summary>
	/// Destroy's this instance.
	/// </summary>
	void OnDestroy()
	{
		// Stops the named sound when this object goes away, so the ambient sound does not keep
		// playing.
		StopAudioSource();
	}
	
	void OnDrawGizmos()
	{
		Vector3 v = transform.position;
		Gizmos.DrawIcon(v, "AudioSource.png");
	}
}
