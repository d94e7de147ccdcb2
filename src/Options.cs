/*
 * Static audio and vibration settings backed by PlayerPrefs. Init loads the stored values without
 * raising events. Volume getters and events carry the effective level, which is the stored level
 * times 0.01 while loweredVolume is on; PlayerPrefs always keeps the unscaled level. The lowered
 * flag is never persisted, so it starts false each run, and every other setter saves at once.
 */
using UnityEngine;

public class Options
{
	private static float pMusicVolume = 1;
	private static float pSoundVolume = 1;
	private static bool pWantsAudioConnection = true;
	
	private const float loweredVolumeMultiplier = 0.01f;
	
	public delegate void MusicVolumeChanged(float val);
	public static event MusicVolumeChanged MusicVolumeChangedEvent;
	
	public delegate void SoundVolumeChanged(float val);
	public static event SoundVolumeChanged SoundVolumeChangedEvent;
	
	/// <summary>
	/// Assigning this public field directly skips the volume events that the loweredVolume setter
	/// raises.
	/// </summary>
	public static bool pLoweredVolume = false;
	private static bool pVibrationsEnabled;
	
	public static float musicVolume
	{
		set
		{
			// Clamping first keeps the stored level in range: 1.5 is saved as 1 and -0.2 as 0.
			pMusicVolume = Mathf.Clamp01(value);
			PlayerPrefs.SetFloat("MusicVolume", pMusicVolume);
			PlayerPrefs.Save();
			// With music at 0.8 and lowered volume on, listeners receive 0.008.
			if(MusicVolumeChangedEvent != null) 
				MusicVolumeChangedEvent(loweredVolume ? pMusicVolume * loweredVolumeMultiplier : pMusicVolume);
		}
		get
		{
			return loweredVolume ? pMusicVolume * loweredVolumeMultiplier : pMusicVolume;
		}
	}
	
	public static float soundVolume
	{
		set
		{
			pSoundVolume = Mathf.Clamp01(value);
			PlayerPrefs.SetFloat("SoundVolume", pSoundVolume);
			PlayerPrefs.Save();
			if(SoundVolumeChangedEvent != null) 
				SoundVolumeChangedEvent(loweredVolume ? pSoundVolume * loweredVolumeMultiplier : pSoundVolume);
		}
		get
		{
			return loweredVolume ? pSoundVolume * loweredVolumeMultiplier : pSoundVolume;
		}
	}
	
	public static bool loweredVolume
	{
		set
		{
			// Re-sends both volumes so listeners switch between the lowered and full level at
			// once, even when the flag is unchanged.
			pLoweredVolume = value;
			if(MusicVolumeChangedEvent != null) 
				MusicVolumeChangedEvent(loweredVolume ? pMusicVolume * loweredVolumeMultiplier : pMusicVolume);
			if(SoundVolumeChangedEvent != null) 
				SoundVolumeChangedEvent(loweredVolume ? pSoundVolume * loweredVolumeMultiplier : pSoundVolume);
		}
		get
		{
			return pLoweredVolume;
		}
	}
	
	public static bool vibrationsEnabled
	{
		set
		{
			pVibrationsEnabled = value;
			PlayerPrefs.SetInt("VibrationsEnabled", pVibrationsEnabled.ToBit());
			PlayerPrefs.Save();			
		}
		get
		{
			return pVibrationsEnabled;
		}
	}
	
	public static bool wantsAudioConnection
	{
		set
		{
			pWantsAudioConnection = value;
			PlayerPrefs.SetInt("WantsAudio", pWantsAudioConnection.ToBit());
			PlayerPrefs.Save();
		}
		get
		{
			return pWantsAudioConnection;
		}
	}
	
	public static void Init()
	{
		pSoundVolume = PlayerPrefs.GetFloat("SoundVolume", 1);
		pMusicVolume = PlayerPrefs.GetFloat("MusicVolume", 1);
		// Vibrations default off and the audio connection defaults on; only a stored 1 reads as
		// true.
		pVibrationsEnabled =  (PlayerPrefs.GetInt("VibrationsEnabled", 0) == 1);
		pWantsAudioConnection = (PlayerPrefs.GetInt("WantsAudio", 1) == 1);
	}	
}
