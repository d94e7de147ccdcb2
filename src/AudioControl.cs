using UnityEngine;

/// <summary>
/// The match's sound effects, played at the sound volume of the options.
/// </summary>
public class AudioControl : MonoBehaviour
{
	public AudioSource kick, gateHit, save, whistle;

	public void PlayKick()
	{
		Play(kick);
	}

	public void PlayGateHit()
	{
		Play(gateHit);
	}

	public void PlaySave()
	{
		Play(save);
	}

	public void PlayWhistle()
	{
		Play(whistle);
	}

	void Play(AudioSource source)
	{
		source.volume = Options.soundVolume;
		source.Play();
	}
}
