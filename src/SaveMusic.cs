/*
 * Persists the music on/off choice, signs the player in to the platform's social service, and sets
 * ad and content flags from the stored ownership flag. Start applies the saved music setting
 * through specialPause, keeps the object across scene loads and starts authentication.
 * ProcessAuthentication turns the sign-in result into the blockBounceScript's animation, continue
 * and failure state, and retry reruns the sign-in after resetting that state. pause toggles the
 * music, saves the choice and shows x while music is off.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using System.Collections;
using UnityEngine.UI;

public class SaveMusic : MonoBehaviour 
{
	public int level;
	public AudioSource fullLoud;

	private bool isPaused;

	public AudioSource aSource;
	public AudioClip clip;
	public GameObject x;

	public blockBounceScript bbs;

	public GameObject failure;

	public Text debugText;

	public bool isLoggedIn;

	public Purchaser restorePurchase;

	public Text message;

	void Start()
	{
		// Applies the saved music choice, which defaults to on when nothing is stored.
		specialPause(PlayerPrefs.GetInt("music",1));
		// Keeps this object, with its music and login state, alive across scene loads.
		DontDestroyOnLoad(gameObject);


		Social.localUser.Authenticate(ProcessAuthentication);

		// Without the ownership flag (0), the ad-watch flags are cleared and a purchase restore is
		// started. With it, every ad flag is set and the stored level is raised to 9999.
		int dlc = PlayerPrefs.GetInt("ownsDLC",0);
		if (dlc == 0) {
			StartCoroutine(checkOwnership());
			PlayerPrefs.SetInt("blood",0);
			PlayerPrefs.SetInt("char",0);
			PlayerPrefs.SetInt("watchedBloodAd",0);
			PlayerPrefs.SetInt("watchedCharAd",0);
			PlayerPrefs.SetInt("TPS",1);
			PlayerPrefs.SetInt("watchedTPSAd",0);
		} else {
			PlayerPrefs.SetInt("level", 9999);
			PlayerPrefs.SetInt("watchedBloodAd",1);
			PlayerPrefs.SetInt("watchedCharAd",1);
			PlayerPrefs.SetInt("watchedTPSAd",1);
		}
	}

	/// <summary>
	/// Polls every 0.1 s until the purchaser reports it is initialized, so that RestorePurchases
	/// only runs after initialization.
	/// </summary>
	IEnumerator checkOwnership() {
		while (!restorePurchase.IsInitialized()) {
			yield return new WaitForSeconds(0.1f);
		}
		restorePurchase.RestorePurchases();
	}

	public void retry() {
		fullLoud.PlayOneShot(clip, 0.7f);
		bbs.animate = true;
		bbs.hiddenTimer = 2.7f;
		bbs.playedFailSound = false;
		bbs.showFailure = false;
		failure.SetActive(false);
		Social.localUser.Authenticate(ProcessAuthentication);
	}

	/// <summary>
	/// Success sets canContinue, and failure shows the failure panel with a platform-specific
	/// message. Both paths stop the animation that retry starts.
	/// </summary>
	public void ProcessAuthentication (bool success) {
		if (success) {
			isLoggedIn = true;
			bbs.canContinue = true;
			bbs.animate = false;
		} else {
			bbs.animate = false;
			bbs.showFailure = true;
			message.text = "Unable to connect to "+(Application.platform == RuntimePlatform.Android ? "Google Play Services\nLeaderboards Unavailable" : "Game Center\nLeaderboards Unavailable");
		}
	}

	public void pause() {
		if (isPaused == false) {
			PlayerPrefs.SetInt("music",0);
			x.SetActive(true);
			aSource.Stop();
		} else {
			PlayerPrefs.SetInt("music",1);
			x.SetActive(false);
			// Restarts the track from the beginning instead of resuming where it stopped.
			aSource.time = 0;
			aSource.Play();
		}
		fullLoud.PlayOneShot(clip, 0.7f);
		isPaused = !isPaused;
	}

	void specialPause(int b) {
		PlayerPrefs.SetInt("music",b);
		if (b == 0) {
			x.SetActive(true);
			isPaused = true;
			aSource.Stop();
		} else {
			x.SetActive(false);
			isPaused = false;
			aSource.Play();
		}
	}
}
