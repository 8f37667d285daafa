/*
 * Holds five clips and, on Awake, publishes itself through the static instanse.
 */
using UnityEngine;
using System.Collections;

public class SoundClips : MonoBehaviour {
	public static SoundClips instanse;
	public AudioClip buttonClick2,buttonClick3,FindObject1,FindObject3,jailSound;
	
	void Awake () {
		instanse=this;
	}
}
