/*
 * Copies a target's pose at start and its local rotation every late frame, after animation has
 * run. The Children action sets up the same following down the hierarchy.
 */
using UnityEngine;

public class secretFollow : MonoBehaviour {

	public Transform target;
	// Use this for initialization
	public void Start () {
		transform.rotation = target.rotation;
		transform.position = target.position;
	}
	
	// Update is called once per frame
	public void LateUpdate () {
		transform.localRotation = target.localRotation;
	}

	[ContextMenu("Children")]
	public void ChildrenOnly()
	{
		if (target) {
			int i =0;
			// Pairs children by index, adding a secretFollow where one is missing and recursing
			// into it. Children beyond the target's child count are left alone.
			while (i < transform.childCount) {
				if (i < target.childCount) {
					secretFollow sf = transform.GetChild(i).gameObject.GetComponent<secretFollow>();
					if (!sf) {
						sf = transform.GetChild(i).gameObject.AddComponent<secretFollow>();
					}

					sf.target = target.GetChild(i);
					sf.ChildrenOnly();
				}
				i++;
			}
		}
	}
}
