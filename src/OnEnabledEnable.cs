/*
 * Activates every listed object when this component is enabled and deactivates them when disabled.
 */
using UnityEngine;

public class OnEnabledEnable : MonoBehaviour {
	public GameObject[] objs;

	public void OnEnable () {
		for (int i =0; i < objs.Length; i ++) {
			objs [i].SetActive (true);
		}
	}
	public void OnDisable () {
		for (int i =0; i < objs.Length; i ++) {
			objs [i].SetActive (false);
		}
	}
}
