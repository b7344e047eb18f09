/*
 * Holds the ragdoll's limb followers and gives editor context-menu actions that make every limb
 * body kinematic or dynamic, or attach a collision reporter to each body, wired to the player
 * controller on this object.
 */
using System.Collections.Generic;
using UnityEngine;

public class ragdollOptions : MonoBehaviour {
	public Transform connectedDummy;
	public List<limbFollow> limbFollowList = new List<limbFollow> ();

	[ContextMenu("Kinematic")]
	public void makeAllKinematic () {
		for(int i = 0; i < limbFollowList.Count; i++){
			limbFollowList [i].rb.isKinematic = true;
		}
	}
	[ContextMenu("Dynamic")]
	public void makeAllDynamic () {
		for(int i = 0; i < limbFollowList.Count; i++){
			limbFollowList [i].rb.isKinematic = false;
		}
	}
	[ContextMenu("Add col report")]
	public void addCollisionReport () {
		playerController player = this.GetComponent<playerController> ();
		for (int i = 0; i < limbFollowList.Count; i++) {
			collisionReport report = limbFollowList [i].rb.gameObject.AddComponent<collisionReport> ();
			report.listener = player;
		}
	}
}
