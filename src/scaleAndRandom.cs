/*
 * Editor context-menu tools that scale an object and randomly tilt it in proportion to its world
 * height.
 */
using UnityEngine;

public class scaleAndRandom : MonoBehaviour {

	public float size;

	public float rotateStr;
	[ContextMenu("Scale")]
	public void scaler() {
		float height = transform.position.y;
		transform.localScale = Vector3.one;
		// The scale is size divided by height. For example, size 2 at y = 4 gives a uniform scale
		// of 0.5.
		transform.localScale *= size/height;
	}

	[ContextMenu("Rotate")]
	public void rotater() {
		float height = transform.position.y;
		transform.rotation = Quaternion.identity;
		transform.Rotate(Random.Range(-rotateStr,rotateStr)*height,Random.Range(-rotateStr,rotateStr)*height,Random.Range(-rotateStr,rotateStr)*height);
	}
}
