/*
 * Persistent audio singleton with separate sources for ambience, effects and music. Awake keeps
 * the first instance across scene loads, destroys later duplicates, starts the music and applies
 * saved mute settings. The mute flags are static, so they exist without an instance, and SaveLoad
 * writes them to the save file.
 */
using UnityEngine;

public class Sounds : MonoBehaviour
{
	public static Sounds instance = null;
	
	public AudioSource ambienceSource;
	public AudioSource efxSource;
	public AudioSource musicSource;

	public static bool muteSfx = false;
	public static bool muteMusic = false;

	public float lowPitchRange = 0.85f;
	public float highPitchRange = 1.15f;
	
	void Awake()
	{
		if(instance == null)
			instance = this;
		else if(instance != this)
		{
			Destroy(gameObject);
			return;
		}

		DontDestroyOnLoad(gameObject);
		
		PlayMusic();
		Load();
	}

    public static void Load()
    {
        if(instance == null)
		   return;

		GameData data = SaveLoad.data;
		if(data != null)
		{
			// Toggles rather than sets, so with the flags at their false defaults each saved mute
			// turns on without rewriting the file.
			if(data.muteMusic)
				ToggleMusicMute(false);

			if(data.muteSound)
				ToggleSfxMute(false);
		}
    }

	public void PlayMusic()
	{
		musicSource.Play();
	}

	public void StopMusic()
	{
		musicSource.Stop();
	}

	public void Play(string id, float volume = 1f, bool randomPitch = false, bool ambience = false)
	{
		try{
			// Clips load by name from Resources/Sounds; any exception while playing is swallowed
			// and the sound is skipped.
			AudioClip clip = Resources.Load("Sounds/" + id) as AudioClip;	
			AudioSource source = efxSource;
			if(ambience)
				source = ambienceSource;

			float pitch = 1f;
			if(randomPitch)
				pitch = Random.Range(lowPitchRange, highPitchRange);

			source.pitch = pitch;
			source.volume = volume;
			source.clip = clip;
			source.Play();
		}catch(System.Exception)
		{
			
		}
	}

	public void Stop()
	{
		try{
			efxSource.Stop();
		}catch(System.Exception)
		{
			
		}
	}

	public void RandomizeSfx(params AudioClip[] clips)
	{
		// The integer overload picks an index from 0 to clips.Length - 1.
		var randomIndex = Random.Range(0, clips.Length);
		var randomPitch = Random.Range(lowPitchRange, highPitchRange);
		
		efxSource.pitch = randomPitch;
		efxSource.clip = clips[randomIndex];
		efxSource.Play();
	}

	public static void ToggleSfxMute(bool save = true)
	{
		muteSfx = !muteSfx;

		if(instance)
		{
			instance.efxSource.mute = muteSfx;
			instance.ambienceSource.mute = muteSfx;
		}

		if(save)
			SaveLoad.Save();
	}
	
	public static void ToggleMusicMute(bool save = true)
	{
		muteMusic = !muteMusic;
		if(instance)
			instance.musicSource.mute = muteMusic;

		if(save)
			SaveLoad.Save();
	}
}
