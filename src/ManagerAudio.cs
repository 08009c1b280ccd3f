/*
 * Plays and stops named audio held on child objects of this manager, finding each ScriptAudio by
 * its child's name. A music change fades the old track out and the new one in, using two animation
 * clips that Start adds to every child. PushMusic and PopMusic keep a stack of earlier track
 * names. Volume and mute settings reach only the ScriptAudio objects registered through
 * AddScriptAudioMusic and AddScriptAudioSound.
 */
using UnityEngine;
using System.Collections;

public class ManagerAudio : MonoBehaviour {
	public AnimationClip fadeIn = null;
	public AnimationClip fadeOut = null;
	public bool musicMute = false;
	public bool soundMute = false;
	public float m_musicVolume = 0.7f;
	public float m_sfxVolume = 1.0f;
	
	private ScriptAudio currentMusic = null;
	private string currentMusicStr;
	private string nextMusic;

	private ArrayList musicList = new ArrayList();
	private ArrayList soundList = new ArrayList();
	private Stack storedMusic = new Stack();
	
	/// <summary>
	/// Setting this also pushes the value as MaxVolume to every registered music source; SfxVolume
	/// does the same for sounds.
	/// </summary>
	public float MusicVolume {
		get { return m_musicVolume; }
		set {
			m_musicVolume = value;
			
			foreach(ScriptAudio music in musicList) {
				music.MaxVolume = m_musicVolume;
			}
		}
	}
	
	public float SfxVolume {
		get { return m_sfxVolume; }
		set {
			m_sfxVolume = value;
			
			foreach(ScriptAudio sound in soundList) {
				sound.MaxVolume = m_sfxVolume;
			}
		}
	}
	
	
	// Use this for initialization
	void Start () {
		// Every child needs an Animation component, because Start adds the fade clips to each one
		// and turns off automatic play.
		foreach(Transform child in transform) {
			child.gameObject.animation.playAutomatically = false;
			child.gameObject.animation.AddClip(fadeIn, fadeIn.name);
			child.gameObject.animation.AddClip(fadeOut, fadeOut.name);
		}
	}
	
	public void PlayMusic(string music) {
		// When no child has that name, current music is cleared without stopping whatever was
		// playing.
		ScriptAudio newMusic = LoadAudio(music);
		
		if(newMusic != null) {
			// Asking for the track that is already current does nothing, so it does not restart.
			if(newMusic != currentMusic) {
				newMusic.Play();
				newMusic.animation.Play(fadeIn.name);
				currentMusic = newMusic;
				currentMusicStr = music;
			}
		} else {
			currentMusic = null;
			currentMusicStr = string.Empty;
		}
	}
	
	public void PlayAudio(string audioName) {
		ScriptAudio audio = LoadAudio(audioName);
		audio.Play();
	}
	
	public void PlaySFX(string sfx) {
		PlayAudio (sfx);
	}
	
	public void StopSFX(string sfx) {
		StopAudio(sfx);
	}
	
	public void PauseCurrentSFX() {
		foreach(ScriptAudio audio in soundList) {
			audio.Pause();
		}
	}
	
	public void PauseCurrentMusic() {
		if(currentMusic)
			currentMusic.Pause();
	}
	
	public void UnpauseAllSFX() {
		foreach(ScriptAudio audio in soundList) {
			audio.Unpause();
		}
	}
	
	public void UnpauseCurrentMusic() {
		if(currentMusic)
			currentMusic.Unpause();
	}
	
	public void StopCurrentMusic () {
		// Stops the track immediately instead of through the delayed routine; currentMusicStr
		// keeps the old name.
		StopAudio (currentMusicStr, true);
	}
	
	public void SwitchMusic(string music) {
		// Cancels a pending delayed switch so it cannot replace this track later.
		StopCoroutine("SwitchMusicRoutine");
		string useSidMusic = ScriptMain.instance.Get("UseSidMusic");
		
		// When UseSidMusic is "1", the name is replaced by GetSid's result before the lookup.
		if(useSidMusic != null && useSidMusic.Length > 0 && useSidMusic == "1")
			music = ScriptMain.instance.GetSid(music);
		
		ScriptAudio newMusic = LoadAudio(music);
		
		if(newMusic != currentMusic) {

			// Only the old track gets the fade-out clip here; PlayMusic then starts the new track
			// and fades it in.
			if(currentMusic)
				currentMusic.animation.Play(fadeOut.name);
			
			PlayMusic(music);
		}
	}
	
	public void SwitchMusic(string music, float delay) {
		// Only one target is stored, so if two delayed switches overlap, both end on the newest
		// track. Starting the routine by name lets the other music methods cancel it.
		nextMusic = music;
		StartCoroutine("SwitchMusicRoutine", delay);
	}
	
	IEnumerator SwitchMusicRoutine(float delay) {
		float timer = 0.0f;
		// Waits by adding up frame times; for example, a delay of 2 at 60 fps takes about 120
		// frames.
		while(delay > timer) {
			yield return true;
			timer += Time.deltaTime;
		}
		
		SwitchMusic(nextMusic);
	}
	
	public void PushMusic(string music) {
		StopCoroutine("SwitchMusicRoutine");
		// Saves the current track name so PopMusic can return to it; pushes can be nested.
		storedMusic.Push(currentMusicStr);
		SwitchMusic(music);
	}
	
	public void PopMusic() {
		StopCoroutine("SwitchMusicRoutine");
		string music;
		// Stack.Pop throws when the stack is empty, so each PopMusic must follow a matching
		// PushMusic.
		music = (string)storedMusic.Pop();
		SwitchMusic(music);
	}
	
	public string GetCurrentMusic() {
		return currentMusicStr;
	}
	
	public void StopAudio(string audioName) {
		StopAudio(audioName, false);
	}
	
	public void StopAudio(string audioName, bool immediate) {
		ScriptAudio scriptAudio = GetAudio(audioName);
		if(scriptAudio) {
			if(immediate)
				scriptAudio.StopImmediate();
			else
				StopAudio(scriptAudio, 0.0f);
		}
	}
	
	public void StopAudio(string audioName, float time) {
		ScriptAudio scriptAudio = GetAudio(audioName);
		
		if(scriptAudio) {
			StopAudio(scriptAudio, time);
		}
	}
	
	public void StopAudio(ScriptAudio scriptAudio, float time) {
		StartCoroutine(StopAudioRoutine(scriptAudio, time));
	}
	
	IEnumerator StopAudioRoutine(ScriptAudio scriptAudio, float time) {
		yield return new WaitForSeconds(time);
		scriptAudio.Stop();
	}

	ScriptAudio LoadAudio(string audioName) {
		ScriptAudio scriptAudio = GetAudio(audioName);
		if(scriptAudio != null) {
			// Load runs on every request, even for a source that is already current.
			scriptAudio.Load(audioName);
		}
		
		return scriptAudio;
	}

	ScriptAudio GetAudio(string audioName) {
		// transform.Find looks up a child by name or by slash-separated path, so audio names are
		// child object names.
		Transform audioTransform = transform.Find(audioName);
		
		return audioTransform != null ?
			audioTransform.GetComponent<ScriptAudio>() :
			null;
	}
	
	public void UpdateAudioState() {
		UpdateMusicState();
		UpdateSoundState();
	}
	
	public void UpdateMusicState() {

		foreach(ScriptAudio music in musicList) {
			music.Mute(musicMute);
		}
	}
	
	public void UpdateSoundState() {	
		foreach(ScriptAudio sound in soundList) {
			sound.Mute(soundMute);
		}
	}
	
	public void ToggleMusicMute() {
		musicMute = !musicMute;
		
		UpdateMusicState();
	}
	
	public void ToggleSoundMute() {
		soundMute = !soundMute;
		
		UpdateSoundState();
	}
	
	public void AddScriptAudioMusic(ScriptAudio audio) {
		musicList.Add(audio);
	}
	
	public void AddScriptAudioSound(ScriptAudio audio) {
		soundList.Add(audio);
	}
}
