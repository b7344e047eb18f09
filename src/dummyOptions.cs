/*
 * Collects renderers under this object recursively, and in edit and play mode enables or disables
 * them all whenever renderDummy changes.
 */
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode] 
public class dummyOptions : MonoBehaviour {
	public Transform connectedRagdoll;
	public bool renderDummy = true;
	bool renderDummyPrev;
	public List<Renderer> rendererList = new List<Renderer>();

	public void findAllRenderers () { findAllRenderersHelper (this.transform); }
	void findAllRenderersHelper (Transform t) {
		if (t == null) { return; }
		// Appends without clearing the list, so each call adds every renderer again.
		if (t.GetComponent<Renderer>()) {  rendererList.Add (t.GetComponent<Renderer>()); }
		for (int i = 0 ; i < t.childCount ; i ++ ) { findAllRenderersHelper (t.GetChild(i)); }
	}
	void Update () {
		if (renderDummyPrev != renderDummy) {
			for (int i = 0 ; i < rendererList.Count ; i ++) {
				rendererList [i].enabled = renderDummy;
			}
			renderDummyPrev = renderDummy;
		}
	}
}
