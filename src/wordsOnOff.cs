/*
 * Toggles the stored words setting and its label. Outside the main menu (isMM false), it also
 * tells the player controller to toggle.
 */
using UnityEngine;
using UnityEngine.UI;

public class wordsOnOff : MonoBehaviour {

	public playerController pc;

	public int currentState = -1;

	public Text t;

	public AudioClip aClip;
	public AudioSource aSource;

	public bool isMM;
	private void Start() {
		// A missing setting reads as 1, so words start on.
		currentState = PlayerPrefs.GetInt("words",1);
		if (currentState == 0) {
			t.text = "Words: Off";
		} else {
			t.text = "Words: On";
		}
	}

	public void toggleWords() {
		aSource.PlayOneShot(aClip,0.7f);
		if (currentState == 1) {
			currentState = 0;
			t.text = "Words: Off";
		} else {
			currentState = 1;
			t.text = "Words: On";
		}
		PlayerPrefs.SetInt("words",currentState);
		if (!isMM) {
			pc.toggleWords();
		}
	}
}
