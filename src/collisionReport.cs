/*
 * Reports collisions with other hierarchies to the listener, with the middle contact and this
 * limb's settings, and scales its limb's rotation strength by speed; also holds a side score data
 * class.
 */
using UnityEngine;

public class collisionReport : MonoBehaviour {
	public playerController listener;
	public limbFollow myLimb;
	public Rigidbody myRb;
	public bool isFatal;
	public float fatalityVel;
	public float mp;
	public float originalStr;
	public void Start () {
		originalStr = myLimb.rotationStrength;
	}
	public void OnCollisionEnter (Collision collision) {
		if (collision.transform.root != this.transform.root) {
			listener.wasHit (this.transform, collision.collider.transform, collision.relativeVelocity.magnitude, isFatal, fatalityVel, collision.contacts [collision.contacts.Length / 2].point, collision.contacts [collision.contacts.Length / 2].normal, mp);
		}
	}
	public void Update () {
		if (!myRb.isKinematic) {
			// Multiplier is 1 below speed 0.2, else the speed itself: 0.5 halves strength, 4
			// quadruples it.
			myLimb.rotationStrength = originalStr * (myRb.velocity.magnitude * 5 < 1 ? 1 : myRb.velocity.magnitude);
		}
	}
}
public class sideScoreUi {
	public Transform transform;
	public UnityEngine.UI.Text text;
	public int score;
	public float timer;
	public sideScoreUi () {}
}
