/*
 * Chase camera run each physics step: it eases its yaw toward the target's yaw and its height
 * toward the target's height plus an offset. It then places itself distance behind the target
 * along the eased yaw and looks at the target.
 */
using UnityEngine;

public class advacnedFollow : MonoBehaviour {
	public Transform target;
	public float distance = 10.0f;
	public float height = 10.0f;
	public float heightDamping = 2.0f;
	public float rotationDamping = 0.6f;

	void FixedUpdate () {
		if (!target)
			return;
		
		float wantedRotationAngle = target.eulerAngles.y;
		float wantedHeight = target.position.y + height;
		float myRotationAngle = transform.eulerAngles.y;
		float currentHeight = transform.position.y;

		// Damping times deltaTime is the fraction of the gap closed this step.
		myRotationAngle = Mathf.LerpAngle (myRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
		currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);

		Quaternion currentRotation = Quaternion.Euler (0, myRotationAngle, 0);

		transform.position = target.position;
		transform.position -= currentRotation * Vector3.forward * distance;
		transform.position = new Vector3 (transform.position.x, currentHeight, transform.position.z);
		transform.LookAt (target);
	}
}
