using UnityEngine;

/// <summary>
/// Hides this button once ownership is stored. Otherwise, pressing it plays a click and opens the
/// offer panel.
/// </summary>
public class removeAdsButton : MonoBehaviour {

	public AudioSource aSource;
	public AudioClip aClip;

	public GameObject offer;

	public void Start() {
		if (PlayerPrefs.GetInt("ownsDLC", 0) == 1) {
			gameObject.SetActive(false);
		}
	}

	public void removeAdsOffer() {
		aSource.PlayOneShot(aClip,0.7f);
		offer.SetActive(true);
	}

}
