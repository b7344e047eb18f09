/*
 * Makes a body part track a target transform. With a non-kinematic rigidbody it drives physics: a
 * velocity-change torque from the rotation difference, and a velocity toward the target that grows
 * with distance. Without one, or when kinematic, it copies the target's rotation and position
 * directly. Rotation and position can each use local or world space, and each is skipped when its
 * strength is zero.
 */
using UnityEngine;

public class limbFollow : MonoBehaviour {
	public Transform target;
	public Rigidbody rb;

	public bool followRotation;
	public bool useWorldSpaceRotation;
	public float rotationStrength;
	public bool followPosition;
	public bool useWorldSpacePosition;
	public float positionalStrength;

	void Start () {
		if (!rb) {
			if(transform.GetComponent<Rigidbody>()){ rb = transform.GetComponent<Rigidbody> (); }
			else { Debug.LogWarning (transform.name + " doesn't have a rigidbody component!"); return; }
		}
		// Rotation strength also caps the rigidbody's angular velocity, set once here.
		rb.maxAngularVelocity = rotationStrength;
	}
	void FixedUpdate () {
		if (rb != null && !rb.isKinematic) {
			if (followRotation && rotationStrength != 0) {
				if (!useWorldSpaceRotation) {
					Quaternion originalRot = rb.rotation;
					Quaternion myRot = transform.rotation;
					// Copies the target's local rotation onto this transform only to read the
					// resulting world rotation, then restores the original before any physics is
					// touched.
					transform.localRotation = target.localRotation;
					Quaternion targetRot = transform.rotation;
					transform.rotation = myRot;
					Quaternion rotationOffset = targetRot * Quaternion.Inverse (originalRot);
					rb.AddTorque (rotationOffset.x / Time.fixedDeltaTime, rotationOffset.y / Time.fixedDeltaTime, rotationOffset.z / Time.fixedDeltaTime, ForceMode.VelocityChange);
					rb.angularVelocity = Vector3.zero;
				} else {
					Quaternion rotationOffset = target.rotation * Quaternion.Inverse (rb.rotation);
					rb.AddTorque (rotationOffset.x / Time.fixedDeltaTime, rotationOffset.y / Time.fixedDeltaTime, rotationOffset.z / Time.fixedDeltaTime, ForceMode.VelocityChange);
					rb.angularVelocity = Vector3.zero;
				}
			}
			if (followPosition && positionalStrength != 0) {
				if (!useWorldSpacePosition) {
					// Speed is strength times distance times the fixed step: strength 50, distance
					// 2, step 0.02 gives speed 2 toward the target.
					rb.velocity = (target.localPosition - transform.localPosition).normalized * positionalStrength * Vector3.Distance (target.localPosition, transform.localPosition) * Time.fixedDeltaTime;
				} else {
					rb.velocity = (target.position - transform.position).normalized * positionalStrength * Vector3.Distance (target.position, transform.position) * Time.fixedDeltaTime;
				}
			}
		} else {
			if (followRotation && rotationStrength != 0) {
				if (!useWorldSpaceRotation) {
					transform.localRotation = target.localRotation;
				} else {
					transform.rotation = target.rotation;
				}
			}
			if (followPosition && positionalStrength != 0) {
				if (!useWorldSpacePosition) {
					transform.localPosition = target.localPosition;
				} else {
					transform.position = target.position;
				}
			}
		}
	}
}
