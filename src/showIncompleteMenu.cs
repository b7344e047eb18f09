/*
 * Plays a click and shows the assigned menu object.
 */
using UnityEngine;

public class showIncompleteMenu : MonoBehaviour {

	public GameObject go;

	public AudioClip aClip;
	public AudioSource aSource;

	public void openMenu() {
		aSource.PlayOneShot(aClip,0.7f);
		go.SetActive(true);
	}
}
