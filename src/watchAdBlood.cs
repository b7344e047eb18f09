/*
 * Runs the same ten-second rewarded-video flow as watchAd, but records the outcome by setting
 * watchedBloodAd to 1 instead of messaging another object. SaveMusic clears this flag on start
 * when ownership is not stored. A finished or failed ad, or a timeout, sets the flag and closes
 * the parent panel. A skip only restores the volume and shows the yes/no follow-up panel.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class watchAdBlood : MonoBehaviour {
	
	public GameObject adSkipped;
	
	public GameObject yesButton;
	public GameObject noButton;
	
	private bool searchForAd;
	public float prevAudioListener;
	
	public AudioSource aSource;
	public AudioClip aClip;
	
	public Text text;
	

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
				text.text = "Ad found?";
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
			// A timeout still sets the flag, as a finished ad does.
			text.text = "Ad not found?";
			searchForAd = false;
			PlayerPrefs.SetInt("watchedBloodAd",1);
			AudioListener.volume = prevAudioListener;
			transform.parent.gameObject.SetActive(false);
		}
		
	}
	
	void HandleAdResult(ShowResult result) {
		switch (result) {
		case ShowResult.Finished:
			text.text = "Ad finished?";
			searchForAd = false;
			PlayerPrefs.SetInt("watchedBloodAd",1);
			AudioListener.volume = prevAudioListener;
			transform.parent.gameObject.SetActive(false);
			break;
		// A skip leaves the flag unset and brings up the yes/no buttons with the skipped panel.
		case ShowResult.Skipped:
			yesButton.SetActive(true);
			noButton.SetActive(true);
			
			text.text = "2x Power Limit?";
			
			AudioListener.volume = prevAudioListener;
			adSkipped.SetActive(true);
			transform.parent.gameObject.SetActive(false);
			break;
		case ShowResult.Failed:
			text.text = "Ad failed?";
			searchForAd = false;
			PlayerPrefs.SetInt("watchedBloodAd",1);
			transform.parent.gameObject.SetActive(false);
			AudioListener.volume = prevAudioListener;
			break;
		}
	}
}
