using UnityEngine;

/// <summary>
/// Plays the game's sounds through the AudioSource beside it; clips are in Constant.Sounds order.
/// </summary>
public class SoundManager : MonoBehaviour
{
	public AudioClip[] clips;

	public void playSound(Constant.Sounds sound)
	{
		PlayOneShot(clips[(int)sound], 1);
	}

	public void PlayOneShot(AudioClip clip, float volume)
	{
		GetComponent<AudioSource>().PlayOneShot(clip, volume);
	}
}
