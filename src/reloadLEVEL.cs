/*
 * Restarts the current scene after restoring normal time scale and the 0.02 s physics step.
 */
using UnityEngine;

public class reloadLEVEL : MonoBehaviour {
	public void reloadLevel()
	{
		Time.timeScale = 1;
		Time.fixedDeltaTime = 0.02F * Time.timeScale;
		Application.LoadLevel(Application.loadedLevel);
	}
}
