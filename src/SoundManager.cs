/*
 * Plays clips one-shot on Sfx, which must be assigned; Awake publishes the component through
 * instanse.
 */
using UnityEngine;
using System.Collections;

public class SoundManager : MonoBehaviour {
	public static SoundManager instanse;
	public AudioSource Sfx;
	
	void Awake () {
		instanse=this;
	}
	public void PlayButtonSound(AudioClip clip)
	{
		Sfx.PlayOneShot(clip);
	}
	public void PlayOtherSound(AudioClip clip)
	{
		Sfx.PlayOneShot(clip);
	}
}
