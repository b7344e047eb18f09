// Stand-in for Unity's physics, camera, rendering, audio, animation, navigation and UI components:
// they hold their values and draw, play and simulate nothing. Collisions are told by the host; the
// raycast meets sphere colliders; the navigation agent walks straight to its destination.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

	public class Rigidbody : Component
	{
		public bool isKinematic;
		public Vector3 velocity, angularVelocity;
		public float maxAngularVelocity = 7, mass = 1;
		public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }
		/// <summary>
		/// Only velocity changes, by force times fixedDeltaTime over mass; position is ignored, so
		/// no torque arises, unlike Unity, where an off-centre force also spins the body.
		/// </summary>
		public void AddForceAtPosition (Vector3 force, Vector3 position) { velocity += force * (Time.fixedDeltaTime / mass); }
		public void AddTorque (float x, float y, float z, ForceMode mode) { angularVelocity += new Vector3 (x, y, z); }
		public void Sleep () { velocity = angularVelocity = Vector3.zero; }
	}

	public class Collider : Component { }

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
	}

	public struct ContactPoint
	{
		public Vector3 point, normal;
	}

	public class Collision
	{
		public Collider collider;
		public Vector3 relativeVelocity;
		public ContactPoint[] contacts;
		public Transform transform { get { return collider.transform; } }
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray (Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;
		public Transform transform { get { return collider.transform; } }
	}

	public static class Physics
	{
		/// <summary>The nearest active sphere collider that the ray meets.</summary>
		public static bool Raycast (Ray ray, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit ();
			// Only sphere colliders are tested, with no layer mask, whereas Unity's Raycast meets
			// every collider type.
			foreach (SphereCollider s in Engine.objects.Where (o => o.activeInHierarchy).SelectMany (o => o.GetComponents<SphereCollider> ())) {
				Vector3 c = s.transform.position + s.transform.rotation * s.center - ray.origin;
				float along = Vector3.Dot (c, ray.direction);
				float miss = Vector3.Dot (c, c) - along * along;
				if (miss > s.radius * s.radius)
					continue;
				float distance = along - System.MathF.Sqrt (s.radius * s.radius - miss);
				if (distance >= 0 && (hitInfo.collider == null || distance < hitInfo.distance))
					hitInfo = new RaycastHit { collider = s, distance = distance, point = ray.origin + ray.direction * distance };
			}
			return hitInfo.collider != null;
		}
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public static Camera main {
			// This takes the first enabled camera on an active object, where Unity takes the
			// camera tagged MainCamera.
			get { return Engine.objects.Where (o => o.activeInHierarchy).Select (o => o.GetComponent<Camera> ()).FirstOrDefault (c => c != null && c.enabled); }
		}

		/// <summary>A pinhole camera over the screen.</summary>
		public Ray ScreenPointToRay (Vector3 position)
		{
			float h = System.MathF.Tan (fieldOfView * System.MathF.PI / 360);
			Vector3 d = new Vector3 ((position.x / Screen.width * 2 - 1) * h * Screen.width / Screen.height, (position.y / Screen.height * 2 - 1) * h, 1);
			return new Ray (transform.position, transform.rotation * d);
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class Animator : Behaviour
	{
		public string state;
		/// <summary>
		/// The state switches at once, with no blend, unlike Unity.
		/// </summary>
		public void CrossFade (string stateName, float normalizedTransitionDuration) { state = stateName; }
	}

	public class AudioClip : Object
	{
		public AudioClip (string name) { this.name = name; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1, time;
		public bool isPlaying;
		/// <summary>Each clip given to PlayOneShot, for the host to see.</summary>
		public List<AudioClip> shots = new List<AudioClip> ();
		public void PlayOneShot (AudioClip clip, float volumeScale) { shots.Add (clip); }
		public void Play () { isPlaying = true; }
		public void Stop () { isPlaying = false; }
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}
}

namespace UnityEngine.AI
{
	public struct NavMeshHit
	{
		public Vector3 position;
	}

	/// <summary>The navigation mesh is the flat ground at height 0.</summary>
	public static class NavMesh
	{
		public static bool SamplePosition (Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
		{
			hit = new NavMeshHit { position = new Vector3 (sourcePosition.x, 0, sourcePosition.z) };
			return Mathf.Abs (sourcePosition.y) <= maxDistance;
		}
	}

	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;
		public bool isStopped;
		public Vector3 destination;
		public float remainingDistance { get { return Vector3.Distance (transform.position, destination); } }

		void Start ()
		{
			destination = transform.position;
		}

		void Update ()
		{
			Vector3 gap = destination - transform.position;
			if (!isStopped)
				transform.position = gap.magnitude <= speed * Time.deltaTime ? destination : transform.position + gap.normalized * (speed * Time.deltaTime);
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
		public Color color = Color.white;
	}

	public class Image : Behaviour
	{
		public float fillAmount = 1;
	}
}
