/*
 * Sound toggle that survives scene loads: it applies the saved setting at start, defaulting to on,
 * and each mute call flips the global volume, the marker object and the saved value.
 */
using UnityEngine;

public class muteAllSound : MonoBehaviour {
	public GameObject x;
	public AudioClip clip;
	public AudioSource aSource;
	bool isMuted;

	void Start () {
		DontDestroyOnLoad (this.gameObject);
		specialMute (PlayerPrefs.GetInt("sound", 1));
	}
	public void mute () {
		if (!isMuted) {
			PlayerPrefs.SetInt ("sound", 0);
			x.SetActive (true);
			AudioListener.volume = 0;
		} else {
			PlayerPrefs.SetInt ("sound", 1);
			x.SetActive (false);
			AudioListener.volume = 1;
		}
		aSource.PlayOneShot (clip, 0.7f);
		isMuted = !isMuted;
	}
	void specialMute (int b) {
		PlayerPrefs.SetInt ("sound", b);
		if (b == 0) {
			x.SetActive (true);
			isMuted = true;
			AudioListener.volume = 0;
		} else {
			x.SetActive (false);
			isMuted = false;
			AudioListener.volume = 1;
		}
	}
}
