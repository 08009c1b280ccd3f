/*
 * Wraps the AudioSource on the same object, registering with the audio manager on Awake as music
 * or sound. It combines Volume and MaxVolume into the source's volume. Play/Stop calls are
 * reference-counted for shared sounds, and looping non-music sounds fade through animations.
 */
using UnityEngine;

public class ScriptAudio : MonoBehaviour
{		
	public bool isMusic;
	public bool shared;
	public bool noFade;	
	public bool noUnload;	
		
	private AudioSource audioSource;
	private float lastMaxVolume;
	private float lastVolume;
	public float m_volume = 1.0f;
	public float m_maxVolume = 1.0f;
	private int instances;
	private bool paused;

	public float Volume {
		get { return m_volume; }
		// The effective volume is the product, e.g. Volume 0.5 with MaxVolume 0.8 gives 0.4.
		set { m_volume = value; lastVolume = value; audioSource.volume = m_volume * m_maxVolume; }
	}
	
	public float MaxVolume {
		get { return m_maxVolume; }
		set { m_maxVolume = value; lastMaxVolume = value; audioSource.volume = m_volume * m_maxVolume; }
	}
	
	/// <summary>
	/// Needs ScriptMain.instance to exist already and an AudioSource on this object.
	/// </summary>
	private void Awake() {
		lastMaxVolume = m_maxVolume;
		lastVolume = m_volume;
		
		audioSource = gameObject.GetComponent<AudioSource>();
		
		if (isMusic) {
			ScriptMain.instance.managerAudio.AddScriptAudioMusic(this);
		} else {
			ScriptMain.instance.managerAudio.AddScriptAudioSound(this);		
		}
	}
	
	private void Start() {

	}
		
	/// <summary>
	/// Polls the public fields so that changes made directly to m_volume or m_maxVolume are applied
	/// through the properties.
	/// </summary>
	private void FixedUpdate() {
		if (!audioSource.clip)
			return;
		
		if (lastMaxVolume != m_maxVolume) {
			MaxVolume = m_maxVolume;
		}
		
		if (lastVolume != m_volume) {
			Volume = m_volume;
		}
				
		// Handles a source that has stopped by itself: non-shared sources drop their clip, and
		// shared ones release one instance.
		if (!audioSource.isPlaying && !paused) {
			if (!audioSource.loop || Volume == 0) {
		
				if (!shared) {
					StopImmediate();	
				} else {
					Stop();
				}					
			}
		}
	}
	
	public void Play() {
		paused = false;
		// For shared sounds only the first of several overlapping Play calls starts playback.
		instances++;
		
		// only play the audio if this is the first instance or
		// if it is not shared, as in with looping sounds
		if (!shared || instances == 1) {

			if (!isMusic && audioSource.loop && !noFade) {
				audioSource.Play();
				animation.Play(ScriptMain.instance.managerAudio.fadeIn.name);
			} else {
				audioSource.Play();
			}
		}
	}
	
	public void Load(string audioName) {		
		if (audioSource.clip == null) {
			audioSource.clip = (AudioClip) Resources.Load(audioName, typeof(AudioClip));
		}
	}
	
	public void Pause() {		
		paused = true;
		audioSource.Pause();
	}
	
	public void Unpause() {
		paused = false;
		audioSource.Play();
	}
	
	public void Stop() {
		// Clamped at zero, so an extra Stop cannot make the count negative.
		instances = Mathf.Max(0, instances-=1);
		
		if (!shared || instances == 0) {
			paused = false;
			
			if (!isMusic && audioSource.loop && (Volume > 0) && !noFade) {
				animation.Play(ScriptMain.instance.managerAudio.fadeOut.name);
			} else {
				StopImmediate();
			}
		}
	}
	
	public void StopImmediate() {
		audioSource.Stop();
		// Clearing the clip lets a later Load fetch it again from Resources.
		if (audioSource.clip != null) {
			audioSource.clip = null;
		}
	}
	
	public void Mute(bool mute) {
		audioSource.mute = mute;
	}	
}
