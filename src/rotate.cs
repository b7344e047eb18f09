using UnityEngine;

/// <summary>
/// Spins the object around axis v at speed units per second, frame-rate independent.
/// </summary>
public class rotate : MonoBehaviour
{

	public Vector3 v;
	public float speed;

	// Update is called once per frame
	public void Update()
	{
		transform.Rotate(v*speed*Time.deltaTime);
	}

}
