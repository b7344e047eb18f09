/*
 * Logs the screen height once when the object starts.
 */
using UnityEngine;

public class printScreenHeight : MonoBehaviour {
	void Start () {
		print (Screen.height);
	}
	void Update () {

	}
}
