using UnityEngine;

/// <summary>
/// Block that bounces while sign-in is under way, for at least hiddenTimer seconds; then it shows
/// the failure panel, or hides itself and leaves the menu beneath usable.
/// </summary>
public class blockBounceScript : MonoBehaviour {
	public bool animate = true;
	public float hiddenTimer = 2.7f;
	public bool playedFailSound;
	public bool showFailure;
	public bool canContinue;
	public GameObject failure;
	public AudioSource aSource;
	public AudioClip failSound;

	void Update () {
		if (animate || hiddenTimer > 0) {
			hiddenTimer -= Time.deltaTime;
			transform.localPosition = Vector3.up * Mathf.Abs (Mathf.Sin (Time.time * 6)) * 20;
		} else if (showFailure) {
			if (!playedFailSound) {
				aSource.PlayOneShot (failSound, 0.7f);
				playedFailSound = true;
				failure.SetActive (true);
			}
		} else if (canContinue) {
			gameObject.SetActive (false);
		}
	}
}
