/*
 * Drives a pedestrian that alternates between idling and walking to random navmesh points while
 * status is 0, and can hand its limbs over to physics. Start turns on one random skin and uses
 * female animations when the skin's name says so. While idle, Update counts down waitTime and then
 * walks to a point 20 to 35 units away. The walk ends on arrival, or when a 0.25 s check finds the
 * body moved under 0.05 units. The two Ragdollize overloads make every limb body non-kinematic.
 */
using UnityEngine;
using UnityEngine.AI;

public class StreetAI : MonoBehaviour
{

	public int status;

	public bool isWalking;
	public ragdollOptions limbContainer;
	public Animator dummyAnimator;
	public Animator myAnimator;


	public NavMeshAgent Agent;

	public GameObject[] skins;

	private bool isFemale;

	public float waitTime;

	private Vector3 lastPos = Vector3.zero;

	float checkTime = 0.25f;
	// Use this for initialization
	void Start()
	{
		for (int i = 0; i < skins.Length; i++)
		{
			skins[i].SetActive(false);
		}

		// skins must not be empty. The int overload of Range excludes its max, so b is always a
		// valid index.
		int b = Random.Range(0, skins.Length);
		skins[b].SetActive(true);

		if (skins[b].name.Contains("Female") || skins[b].name.Contains("Woman"))
		{
			isFemale = true;
			myAnimator.CrossFade("Female_Idle", 0);
		}

		lastPos = transform.position;

		waitTime = Random.Range(2.5f, 6f);
	}

	// Update is called once per frame
	public void Update()
	{
		if (status == 0)
		{
			if (isWalking)
			{
				if (Agent.remainingDistance < 0.1f)
				{
					myAnimator.CrossFade(isFemale ? "Female_Idle" : "Male_Idle", 0.1f);
					Agent.isStopped = true;
					isWalking = false;
				}

				// Every 0.25 s the position is compared with the last sample. Moving under 0.05
				// units in that time (0.2 units/s) counts as blocked and ends the walk.
				if (checkTime <= 0)
				{
					if (Vector3.Distance(lastPos, transform.position) < 0.05f)
					{
						Agent.isStopped = true;
						lastPos = transform.position;
						checkTime = 0.25f;
						myAnimator.CrossFade(isFemale ? "Female_Idle" : "Male_Idle", 0.1f);
						isWalking = false;
					}
					else
					{
						lastPos = transform.position;
						checkTime = 0.25f;
					}
				}
				else
				{
					checkTime -= Time.deltaTime;
				}

			}
			else
			{
				waitTime -= Time.deltaTime;

				if (waitTime < 0)
				{
					Agent.isStopped = false;
					// Later idles last 2 to 7 s, unlike the 2.5 to 6 s first wait set in Start.
					waitTime = Random.Range(2f, 7f);
					Agent.destination = RandomNavSphere(transform.position, Random.Range(20f, 35f), -1);
					isWalking = true;
					myAnimator.CrossFade(isFemale ? "Female_Walk" : "Male_Walk", 0.1f);
				}
			}
		}
	}


	/// <summary>
	/// Retries random points inside a sphere of the given radius around origin until
	/// NavMesh.SamplePosition finds navmesh within that radius. A layermask of -1 accepts all
	/// areas.
	/// </summary>
	public static Vector3 RandomNavSphere(Vector3 origin, float distance, int layermask)
	{
		bool b = false;

		NavMeshHit navHit;
		navHit = new NavMeshHit();

		while (!b)
		{
			Vector3 randDir = Random.insideUnitSphere * distance;

			randDir += origin;

			b = NavMesh.SamplePosition(randDir, out navHit, distance, layermask);
		}

		return navHit.position;
	}


	public void Ragdollize(string s, bool b)
	{

		for (int i = 0; i < limbContainer.limbFollowList.Count; i++)
		{
			limbContainer.limbFollowList[i].rb.isKinematic = false;
			// The condition reduces to b or i >= 2. With b false, the first two limbs keep their
			// follow component as it was.
			if (b || (!b && i >= 2))
			{
				limbContainer.limbFollowList[i].enabled = true;
			}
		}

		dummyAnimator.CrossFade(s, 0.2f);
	}

	/// <summary>
	/// Leaves every limb non-kinematic with its follow component disabled, and plays no animation.
	/// </summary>
	public void Ragdollize()
	{

		for (int i = 0; i < limbContainer.limbFollowList.Count; i++)
		{
			limbContainer.limbFollowList[i].rb.isKinematic = false;
			limbContainer.limbFollowList[i].enabled = false;
		}

	}

	public void GetUp()
	{
	}
}
