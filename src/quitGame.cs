/*
 * Button handler that quits the running application.
 */
using UnityEngine;

public class quitGame : MonoBehaviour {
	public void closeGame () {
		Application.Quit ();
	}
}
