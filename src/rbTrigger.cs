/*
 * Plays a random impact clip whose volume scales with collision speed, and keeps its rigidbody
 * asleep until a non-kinematic rigidbody hits it.
 */
using UnityEngine;

public class rbTrigger : MonoBehaviour
{

	public Rigidbody rb;
	public AudioSource aSource;
	public AudioClip[] aClip;

	public bool sleep = true;

	void OnCollisionEnter(Collision other) {
		if (other.gameObject.GetComponent<Rigidbody>()) {
			if (!other.gameObject.GetComponent<Rigidbody>().isKinematic) {
				sleep = false;
				float velocityOne = Mathf.Abs(other.gameObject.GetComponent<Rigidbody>().velocity.magnitude);
				float velocityTwo = Mathf.Abs(rb.velocity.magnitude);


				if (aSource && !aSource.isPlaying) {
					sleep = false;
					aSource.clip = aClip[Random.Range(0,aClip.Length)];
					// The volume is the faster of the two speeds divided by 8, clamped to 0..1.
					// For example, 4 m/s gives 0.5 and 10 m/s gives 1.
					aSource.volume = Mathf.Clamp((velocityOne > velocityTwo ? velocityOne : velocityTwo) / 8,0,1f);
					aSource.Play();
				}

				sleep = false;
			}
		} else {
			float velocityTwo = Mathf.Abs(rb.velocity.magnitude);
		
			if (aSource && !aSource.isPlaying) {
				sleep = false;
				aSource.clip = aClip[Random.Range(0,aClip.Length)];
				aSource.volume = Mathf.Clamp(velocityTwo / 8,0,1f);
				aSource.Play();
			}
		}
	}

	/// <summary>
	/// Puts the body back to sleep every frame until a collision clears sleep.
	/// </summary>
	void Update() {
		if (sleep) {
			rb.Sleep();
		}
	}

	void Start() {
		rb.Sleep();
	}
}
