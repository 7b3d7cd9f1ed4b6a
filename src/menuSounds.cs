/*
 * Creates one non-looping, full-volume AudioSource per clip in Start; confirmSound and coinDrop
 * play them. They need Start to have run, since the sources are null before that.
 */
using UnityEngine;

public class menuSounds : MonoBehaviour {

	public AudioClip OkSound;
	AudioSource OkSoundSource;


	public AudioClip CoinDrop;
	AudioSource CoinDropSource;

	// Use this for initialization
	void Start () {
		OkSoundSource = gameObject.AddComponent<AudioSource>();
		OkSoundSource.clip = OkSound;
		OkSoundSource.volume = 1f;
		OkSoundSource.loop = false;
		OkSoundSource.playOnAwake = false;

		CoinDropSource = gameObject.AddComponent<AudioSource>();
		CoinDropSource.clip = CoinDrop;
		CoinDropSource.volume = 1f;
		CoinDropSource.loop = false;
		CoinDropSource.playOnAwake = false;


	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void confirmSound() {
		OkSoundSource.Play();
	}

	public void coinDrop() {
		CoinDropSource.Play();
	}

}
