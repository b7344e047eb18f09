using UnityEngine;

/// <summary>
/// View button shown after the push; it turns on the chase camera.
/// </summary>
public class viewButton : MonoBehaviour {
	public advacnedFollow follow;

	public void setViewSpecial () {
		follow.enabled = true;
	}
}
