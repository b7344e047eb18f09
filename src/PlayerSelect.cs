/*
 * Shows the saved skin, steps through skins when the DLC or ad flag is set (else shows an offer),
 * and spins the model on touch drag.
 */
using UnityEngine;

public class PlayerSelect : MonoBehaviour {
	public GameObject[] skins;
	public GameObject charSwitchOffer;
	public AudioClip aClip;
	public AudioSource aSource;
	void Start () {
		skins [PlayerPrefs.GetInt ("char")].SetActive (true);
	}

	public void switchChars (int i) {
		aSource.PlayOneShot (aClip, 0.7f);
		if (PlayerPrefs.GetInt("ownsDLC") == 1 || PlayerPrefs.GetInt ("watchedCharAd") == 1) {
			int current = PlayerPrefs.GetInt ("char");

			skins [current].SetActive (false);
			current += i;
			// Wraps at both ends: with 4 skins, +1 from 3 gives 0 and -1 from 0 gives 3.
			if (current >= skins.Length) {
				current = 0;
			} else if (current < 0) {
				current = skins.Length - 1;
			}
			skins [current].SetActive (true);
			PlayerPrefs.SetInt ("char", current);
		} else {
			charSwitchOffer.SetActive (true);
		}

	}
	void OnMouseDrag () {
		if (Input.touchCount >= 1) {
			var touchDeltaPosition = Input.touches [0].deltaPosition;
			transform.Rotate (0, touchDeltaPosition.x * Time.deltaTime * -10, 0);
		}
	}
}
