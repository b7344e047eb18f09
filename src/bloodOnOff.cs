using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Toggles blood; stored as 1 on, 0 off, default off. Gated like the characters: without the
/// purchase or the blood ad it shows the blood offer.
/// </summary>
public class bloodOnOff : MonoBehaviour {

	public playerController pc;

	public int currentState = -1;

	public Text t;

	public AudioClip aClip;
	public AudioSource aSource;

	public bool isMM;

	public GameObject bloodOffer;

	void Start() {
		currentState = PlayerPrefs.GetInt("blood");
		if (currentState == 0) {
			t.text = "Blood: Off";
		} else {
			t.text = "Blood: On";
		}
	}

	public void toggleBlood() {
		aSource.PlayOneShot(aClip,0.7f);
		if (PlayerPrefs.GetInt("ownsDLC") != 1 && PlayerPrefs.GetInt("watchedBloodAd") != 1) {
			bloodOffer.SetActive(true);
			return;
		}
		if (currentState == 1) {
			currentState = 0;
			t.text = "Blood: Off";
		} else {
			currentState = 1;
			t.text = "Blood: On";
		}
		PlayerPrefs.SetInt("blood",currentState);
		if (!isMM) {
			pc.toggleBlood();
		}
	}
}
