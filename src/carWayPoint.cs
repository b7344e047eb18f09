using UnityEngine;

/// <summary>
/// Street waypoint; traffic may go on past it only while canContinue is set.
/// </summary>
public class carWayPoint : MonoBehaviour {
	public bool canContinue;
}
