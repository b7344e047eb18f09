using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Floating word shown at a hit; each frame it faces the camera, turned by its offset.
/// </summary>
public class copyCamera : MonoBehaviour {
	public Text text;
	float rotOffset;

	/// <summary>
	/// Colours the word white at 0, yellow at 0.5 and red from 1, as the scores are coloured.
	/// </summary>
	public void setText (string s, float f) {
		text.text = s;
		text.color = f < 0.5f ? Color.Lerp (Color.white, Color.yellow, f * 2) : Color.Lerp (Color.yellow, Color.red, (f - 0.5f) * 2);
	}
	public void addRotOffset (float degrees) {
		rotOffset += degrees;
	}
	void LateUpdate () {
		transform.rotation = Camera.main.transform.rotation * Quaternion.Euler (0, 0, rotOffset);
	}
}
