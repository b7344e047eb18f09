using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Toggles the stored slow setting and its label. Outside the main menu (isMM false), it also tells
/// the player controller to toggle.
/// </summary>
public class slowOnOff : MonoBehaviour {

	public playerController pc;

	public int currentState = -1;

	public Text t;

	public AudioClip aClip;
	public AudioSource aSource;

	public bool isMM;

	void Start() {
		// A missing setting reads as 1, so slow starts on.
		currentState = PlayerPrefs.GetInt("slow",1);
		if (currentState == 0) {
			t.text = "Slow: Off";
		} else {
			t.text = "Slow: On";
		}
	}

	public void toggleSlow() {
		aSource.PlayOneShot(aClip,0.7f);
		if (currentState == 1) {
			currentState = 0;
			t.text = "Slow: Off";
		} else {
			currentState = 1;
			t.text = "Slow: On";
		}
		PlayerPrefs.SetInt("slow",currentState);
		if (!isMM) {
			pc.toggleSlow();
		}
	}
}
