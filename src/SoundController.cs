/*
 * Plays button and game sounds through one AudioSource and mutes or unmutes all audio; reached
 * through myAddress, set in Awake.
 */
using UnityEngine;
using System.Collections.Generic;

public class SoundController : MonoBehaviour {
	public enum SoundType{
		WillPutOnField,
		GameOver
	};

	public static SoundController myAddress;
	public AudioSource audioSource;
	public AudioClip buttonSound;
	// index = (int)SoundType
	public List<AudioClip> listSound = new List<AudioClip>();

	void Awake(){
		myAddress = this;
	}

	public void ButtonSound(){
		audioSource.PlayOneShot(buttonSound);
	}

	public void PlaySound(SoundType type){
		audioSource.PlayOneShot(listSound[(int)type]);
	}

	// MenuCore.ButtonSound reads AudioListener.volume for its sprites
	public void SoundSwitchOnOff(){
		// Any nonzero volume switches to 0, and 0 switches back to full volume 1.
		if (AudioListener.volume != 0)
			AudioListener.volume = 0;
		else
			AudioListener.volume = 1;
	}
}
