/*
 * Alternates which of two waypoint groups may proceed. Each phase lasts timer seconds, plus a
 * further switchDelayTimer seconds in which nothing changes, and then switchWay flips the side and
 * restarts both countdowns. The attribute makes this run in edit mode too.
 */
using UnityEngine;

[ExecuteInEditMode]
public class stopLightController : MonoBehaviour
{
	private float realTimer;
	private float realDelay;

	public float timer = 10f;

	public float switchDelayTimer = 1.5f;


	public carWayPoint[] aWay;
	public carWayPoint[] bWay;

	private bool isA;

	void Start()
	{
		// switchWay flips isA once during Start, so the random pick still lets either side go
		// first.
		int i = Random.Range(0, 2);

		if (i == 0)
		{
			isA = true;
		}
		else
		{
			isA = false;
		}

		switchWay();
	}

	public void switchWay()
	{
		isA = !isA;

		for (int i = 0; i < aWay.Length; i++)
		{
			aWay[i].canContinue = isA;
		}

		for (int i = 0; i < bWay.Length; i++)
		{
			bWay[i].canContinue = !isA;
		}

		realTimer = timer;
		realDelay = switchDelayTimer;
	}

	void Update()
	{
		if (realTimer > 0)
		{
			realTimer -= Time.deltaTime;
		}
		else
			if (realDelay > 0)
		{
			realDelay -= Time.deltaTime;
		}
		else
		{
			switchWay();
		}
	}
}
