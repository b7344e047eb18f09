using UnityEngine;

/// <summary>
/// Power slider: its position from 0 to 1 sets the push's strength up to the power limit, which
/// the power-limit ad doubles.
/// </summary>
public class powerSlider : MonoBehaviour {
	public playerController pc;
	public float powerLimit = 1000;

	public void setPower (float position) {
		pc.force = position * powerLimit;
	}
	public void adWatched () {
		powerLimit *= 2;
		pc.force *= 2;
	}
}
