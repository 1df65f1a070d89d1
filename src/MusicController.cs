/*
 * Applies the saved "Music" volume, defaulting to 1. Whenever playback stops, it plays the clip
 * for the current wave, wrapping around the array.
 */
using UnityEngine;

public class MusicController : MonoBehaviour {
	public AudioSource music;
	public AudioClip[] clips;
	public GameController gc;
	private float musicVol;
	// Use this for initialization
	void Start () {
		musicVol = PlayerPrefs.GetFloat ("Music", 1);
		music.volume = musicVol;
	}
	
	void FixedUpdate () {
		if (!music.isPlaying) {
			music.clip = clips[gc.currentWave % clips.Length];
			music.Play ();
		}
	}
}
