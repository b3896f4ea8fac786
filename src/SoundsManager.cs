/*
 * Plays named sound effects and one music track, with on/off settings stored in PlayerPrefs under
 * "SOUNDS" and "MUSIC". The first instance persists across scenes, and later ones destroy
 * themselves. Start sets both settings to on if they are absent, fills the name-to-clip dictionary
 * and loads the music clip, so sounds requested before Start are not found and are skipped.
 */
using UnityEngine;
using System.Collections.Generic;

public class SoundsManager : MonoBehaviour
{
	public static SoundsManager manager;

	[System.Serializable]
	public class SOUNDITEM
	{
		public string name;
		public AudioClip audioClip;
	};

	public AudioSource audioMusic;

	private string soundName;

	public List<SOUNDITEM> listSndItems = new List<SOUNDITEM>();
	private Dictionary<string, AudioClip> dicoSounds = new Dictionary<string, AudioClip>();

	public bool isSoundON
	{get{return PlayerPrefs.GetInt("SOUNDS") == 1;}}

	public bool isMusicON
	{get{return PlayerPrefs.GetInt("MUSIC") == 1;}}
	
	void Awake ()
	{
		if (!manager)
		{
			manager = this;
			DontDestroyOnLoad(manager.gameObject);
		}
		else
		{
			Destroy(gameObject);
		}
	}

	// Use this for initialization
	void Start ()
	{
		if (! PlayerPrefs.HasKey("SOUNDS"))
		{
			PlayerPrefs.SetInt("SOUNDS", 1);		
		}
		
		if (! PlayerPrefs.HasKey("MUSIC"))
		{
			PlayerPrefs.SetInt("MUSIC", 1);		
		}

		foreach(SOUNDITEM sndi in listSndItems)
		{
			// Dictionary.Add throws if two items share a name.
			dicoSounds.Add(sndi.name, sndi.audioClip);
		}

		audioMusic.clip = Resources.Load("Crash_Course_Short_22_Mono_MP3")  as AudioClip;
	}

	public void PlaySound(string name)
	{
		if (!isSoundON)
		{return;}

		AudioClip clip = null;

		if (dicoSounds.TryGetValue(name, out clip))
		{
			// Plays on this object's own AudioSource. An unknown name is skipped without error.
			audio.PlayOneShot(clip);
		}
	}

	void PlaySoundDelayed()
	{
		PlaySound(soundName);
	}

	/// <summary>
	/// Only one pending name is stored. A second call before the delay ends overwrites soundName,
	/// so both pending invokes play the later sound.
	/// </summary>
	public void PlaySound(string name, float time)
	{
		soundName = name;
		Invoke("PlaySoundDelayed", time);
	}

	public void PlaySound(string name, AudioSource audioSource)
	{
		// Unlike the other overloads, this one plays even when the sound setting is off.
		AudioClip clip = null;
		
		if (dicoSounds.TryGetValue(name, out clip))
		{
			audioSource.PlayOneShot(clip);
		}
	}

	public void PlayMusic()
	{
		if (!isMusicON)
		{return;}

		audioMusic.Play();
	}

	public void StopMusic()
	{
		audioMusic.Stop();		
	}

	public void SwitchMusic()
	{
		// The setting is flipped first, so the isMusicON check below reads the new value.
		PlayerPrefs.SetInt("MUSIC", isMusicON ? 0 : 1);

		if (isMusicON)
		{
			PlayMusic();
		}
		else
		{
			StopMusic();		
		}
	}

	public void SwitchSound()
	{
		PlayerPrefs.SetInt("SOUNDS", isSoundON ? 0 : 1);
	}
}
