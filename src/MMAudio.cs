/*
 * Plays the background music at its inspector volume scaled by the music option, and follows later
 * option changes: an initial 0.8 with option 0.5 gives 0.4.
 */
using UnityEngine;

public class MMAudio : MonoBehaviour
{
	public AudioSource bgm; 
	private float initialVolume;

	void Awake()
	{
		initialVolume = bgm.volume;
	}
	// Use this for initialization
	void Start () 
	{
		ChangeVolume(Options.musicVolume);
		Options.MusicVolumeChangedEvent += ChangeVolume;
		bgm.Play();
	}
	
	void OnDestroy()
	{
		Options.MusicVolumeChangedEvent -= ChangeVolume;
	}

	void ChangeVolume(float newVolume)
	{
		bgm.volume = initialVolume * newVolume;
	}
}
