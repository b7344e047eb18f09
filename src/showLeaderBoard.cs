/*
 * Opens the platform's built-in leaderboard screen when called.
 */
using UnityEngine;

public class showLeaderBoard : MonoBehaviour {

	public void viewScores() {
		Social.ShowLeaderboardUI();
	}
}
