/*
 * Runs the rewarded-video flow. startSearch begins a ten-second wait, and Update polls until an ad
 * is ready, mutes all audio and shows the ad. HandleAdResult restores the volume and closes the
 * parent panel. A finished or failed ad, or a timeout, sends adWatched to affectedOBJ and hides
 * the button when disableButton is set. A skipped ad sends nothing and shows the yes/no follow-up
 * panel instead.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class watchAd : MonoBehaviour {
	public GameObject affectedOBJ;
	public GameObject button;
	public GameObject adSkipped;

	public GameObject yesButton;
	public GameObject noButton;

	private bool searchForAd;
	public float prevAudioListener;

	public AudioSource aSource;
	public AudioClip aClip;

	public Text text;

	public bool disableButton = true;

	public float timeOut = 10;

	public void startSearch() {
		// Ignores repeat presses while a search is running.
		if (searchForAd) {
			return;
		}
		noButton.SetActive(false);
		prevAudioListener = AudioListener.volume;
		aSource.PlayOneShot(aClip,0.7f);
		searchForAd = true;
		timeOut = 10;
		text.text = "Loading...";
	}
	
	void Update() {
		if (!searchForAd)
			return;

		if (timeOut > 0) {
			if (Advertisement.IsReady()) {
				text.text = "Ad found.";
				// The volume is saved again just before muting, so the volume from this moment is
				// the one restored later.
				prevAudioListener = AudioListener.volume;
				AudioListener.volume = 0f;
				searchForAd = false;
				Advertisement.Show("rewardedVideo",new ShowOptions{resultCallback = HandleAdResult});
				return;
			}
			timeOut -= Time.deltaTime;
			// The truncated seconds left pick the dots: 9.5 shows one, 8.2 shows two, 7.9 shows
			// three. At 0 the text is left unchanged.
			int i = (int)timeOut;
			if (i == 9|| i==6|| i==3) {
				text.text = "Loading.";
			} else if (i == 8|| i==5|| i==2)  {
				text.text = "Loading..";
			} else if (i == 7|| i==4|| i==1)  {
				text.text = "Loading...";
			}
		} else {
			// A timeout is handled like a finished ad, and adWatched is still sent.
			text.text = "No Ad Available.";
			searchForAd = false;
			affectedOBJ.SendMessage("adWatched");
			if (disableButton) {
				button.SetActive(false);
			}
			AudioListener.volume = prevAudioListener;
			transform.parent.gameObject.SetActive(false);
		}
		
	}

	void HandleAdResult(ShowResult result) {
		switch (result) {
		case ShowResult.Finished:
			text.text = "Ad finished.";
			searchForAd = false;
			affectedOBJ.SendMessage("adWatched");
			if (disableButton) {
				button.SetActive(false);
			}
			AudioListener.volume = prevAudioListener;
			transform.parent.gameObject.SetActive(false);
			break;
		// A skip sends nothing and brings up the yes/no buttons with the skipped panel.
		case ShowResult.Skipped:
			yesButton.SetActive(true);
			noButton.SetActive(true);

			text.text = "2x Power Limit?";

			AudioListener.volume = prevAudioListener;
			adSkipped.SetActive(true);
			transform.parent.gameObject.SetActive(false);
			break;
		case ShowResult.Failed:
			text.text = "Ad failed.";
			searchForAd = false;
			affectedOBJ.SendMessage("adWatched");
			if (disableButton) {
				button.SetActive(false);
			}
			transform.parent.gameObject.SetActive(false);
			AudioListener.volume = prevAudioListener;
			break;
		}
	}
}
