// Stand-in for the Unity engine's core: objects, components, transforms, the frame step, scenes and
// the plain static values. It renders nothing; the host (example/, tests/) builds the scenes and
// steps the frames.
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static implicit operator bool (Object o)
		{
			return o is Component c ? c.gameObject : o is GameObject g ? !g.destroyed : o != null;
		}

		public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation) where T : Object
		{
			var map = new Dictionary<Object, Object> ();
			// The copy keeps the original's name, where Unity appends (Clone); fields are copied
			// shallowly, so a list in the copy is the original's own list, unlike Unity, which
			// copies serialized collections.
			GameObject copy = (original as GameObject ?? ((Component)(Object)original).gameObject).Clone (null, map);
			// As Unity does, references inside the copied hierarchy point to the copies.
			foreach (Object o in map.Values)
				for (System.Type type = o.GetType (); type != typeof (Object); type = type.BaseType)
					foreach (FieldInfo f in type.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (f.GetValue (o) is Object v && map.ContainsKey (v))
							f.SetValue (o, map [v]);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return (T)map [original];
		}

		internal Object Copy ()
		{
			return (Object)MemberwiseClone ();
		}

		public static void DontDestroyOnLoad (Object target)
		{
			(target as GameObject ?? ((Component)target).gameObject).transform.root.gameObject.keep = true;
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component> ();
		internal bool destroyed, keep;
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; private set; }

		public GameObject (string name)
		{
			this.name = name;
			AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		public bool activeInHierarchy {
			get { return activeSelf && (!transform.parent || transform.parent.gameObject.activeInHierarchy); }
		}

		public T AddComponent<T> () where T : Component
		{
			T c = System.Activator.CreateInstance<T> ();
			c.gameObject = this;
			if (c is Transform t) {
				components.Remove (transform);
				transform = t;
			}
			components.Add (c);
			return c;
		}

		public T GetComponent<T> ()
		{
			return components.OfType<T> ().FirstOrDefault ();
		}

		public T[] GetComponents<T> ()
		{
			return components.OfType<T> ().ToArray ();
		}

		public void SetActive (bool value)
		{
			if (activeSelf == value)
				return;
			bool was = activeInHierarchy;
			activeSelf = value;
			if (was != activeInHierarchy)
				Engine.Notify (transform, value ? "OnEnable" : "OnDisable");
		}

		public void SendMessage (string methodName, object value = null)
		{
			bool received = false;
			foreach (Component c in components.ToArray ())
				received |= Engine.Call (c, methodName, value);
			if (!received)
				Debug.LogError ("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find (string name)
		{
			return Engine.objects.FirstOrDefault (o => o.name == name && o.activeInHierarchy);
		}

		internal GameObject Clone (Transform parent, Dictionary<Object, Object> map)
		{
			GameObject g = (GameObject)Copy ();
			map [this] = g;
			g.components = new List<Component> ();
			foreach (Component c in components) {
				Component k = (Component)c.Copy ();
				map [c] = k;
				k.gameObject = g;
				g.components.Add (k);
				if (k is Behaviour b)
					b.started = false;
				if (k is Transform t) {
					g.transform = t;
					t.children = new List<Transform> ();
					t.parentTransform = parent;
					parent?.children.Add (t);
				}
			}
			Engine.objects.Add (g);
			foreach (Transform child in transform.children)
				child.gameObject.Clone (g.transform, map);
			return g;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T> ()
		{
			return gameObject.GetComponent<T> ();
		}
	}

	public class Behaviour : Component
	{
		internal bool started;
		bool isEnabled = true;
		public bool enabled {
			get { return isEnabled; }
			set {
				bool changed = isEnabled != value;
				isEnabled = value;
				if (changed && started && gameObject.activeInHierarchy)
					Engine.Call (this, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine (IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = this, routine = routine };
			Engine.coroutines.Add (c);
			c.Next ();
			return c;
		}

		public static void print (object message)
		{
			Debug.Log (message);
		}
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal float due;

		internal void Next ()
		{
			if (!owner || !routine.MoveNext ())
				Engine.coroutines.Remove (this);
			else
				due = Time.time + (routine.Current is WaitForSeconds w ? w.seconds : 0);
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public enum Space { World, Self }

	public class Transform : Component
	{
		internal Transform parentTransform;
		internal List<Transform> children = new List<Transform> ();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 p = position;
				Quaternion r = rotation;
				parentTransform?.children.Remove (this);
				parentTransform = value;
				value?.children.Add (this);
				position = p;
				rotation = r;
			}
		}
		public Vector3 position {
			// Only the parent's position and rotation count; localScale is ignored, unlike Unity,
			// where a parent's scale also scales its children's offsets.
			get { return parent ? parent.position + parent.rotation * localPosition : localPosition; }
			set { localPosition = parent ? Quaternion.Inverse (parent.rotation) * (value - parent.position) : value; }
		}
		public Quaternion rotation {
			get { return parent ? parent.rotation * localRotation : localRotation; }
			set { localRotation = parent ? Quaternion.Inverse (parent.rotation) * value : value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } }
		public Transform root { get { return parent ? parent.root : this; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild (int index) { return children [index]; }
		public void Rotate (Vector3 eulers) { localRotation = localRotation * Quaternion.Euler (eulers); }
		public void Rotate (float x, float y, float z) { Rotate (new Vector3 (x, y, z)); }
		public void Translate (Vector3 translation, Space relativeTo = Space.Self)
		{
			position += relativeTo == Space.World ? translation : rotation * translation;
		}
		public void LookAt (Transform target) { rotation = Quaternion.LookRotation (target.position - position); }
	}

	public class RectTransform : Transform { }

	/// <summary>
	/// The host's side, not Unity's: scene builders per build index, the frame step and a reset.
	/// </summary>
	public static class Engine
	{
		public static List<GameObject> objects = new List<GameObject> ();
		public static Dictionary<int, System.Action> scenes = new Dictionary<int, System.Action> ();
		public static int loadedScene;
		internal static List<Coroutine> coroutines = new List<Coroutine> ();
		static List<System.Action> later = new List<System.Action> ();
		static Dictionary<(System.Type, string, bool), MethodInfo> methods = new Dictionary<(System.Type, string, bool), MethodInfo> ();

		public static void Reset ()
		{
			objects.Clear ();
			coroutines.Clear ();
			later.Clear ();
			scenes.Clear ();
			Time.time = 0;
			Time.timeScale = 1;
			Time.fixedDeltaTime = 0.02f;
			PlayerPrefs.DeleteAll ();
			AudioListener.volume = 1;
			Application.platform = RuntimePlatform.LinuxPlayer;
			Application.hasQuit = false;
			Social.Reset ();
			Advertisements.Advertisement.next = Advertisements.ShowResult.Finished;
			Purchasing.UnityPurchasing.owned.Clear ();
		}

		public static void LoadScene (int buildIndex)
		{
			foreach (GameObject o in objects.ToArray ())
				if (!o.transform.root.gameObject.keep) {
					o.destroyed = true;
					objects.Remove (o);
				}
			loadedScene = buildIndex;
			Debug.Log ("Loaded scene " + buildIndex);
			// The new scene is built inside this call, whereas Unity's SceneManager.LoadScene
			// completes in the next frame; removed objects get no OnDestroy here.
			scenes [buildIndex] ();
		}

		/// <summary>Takes an object out of the scene, to stand as a prefab for Instantiate.</summary>
		public static void Prefab (GameObject g)
		{
			objects.Remove (g);
			foreach (Transform child in g.transform.children)
				Prefab (child.gameObject);
		}

		/// <summary>What a service answers comes with the next frame.</summary>
		public static void Later (System.Action answer)
		{
			later.Add (answer);
		}

		public static void Step (float dt)
		{
			Time.deltaTime = dt * Time.timeScale;
			Time.time += Time.deltaTime;
			System.Action[] answers = later.ToArray ();
			later.Clear ();
			foreach (System.Action a in answers)
				a ();
			// Coroutines resume before every Update, unlike Unity, which resumes them after
			// Update; deactivating the owner's object does not stop them here, as it does in
			// Unity.
			foreach (Coroutine c in coroutines.ToArray ())
				if (Time.time >= c.due)
					c.Next ();
			List<Behaviour> live = objects.Where (o => o.activeInHierarchy).SelectMany (o => o.components).OfType<Behaviour> ().Where (b => b.enabled).ToList ();
			// Awake is never called, and OnEnable and Start come together on the first Step after
			// a behaviour becomes live, whereas Unity calls Awake and OnEnable as soon as an
			// active component is added or its object activated.
			foreach (Behaviour b in live)
				if (!b.started && b.enabled && b.gameObject.activeInHierarchy) {
					b.started = true;
					Call (b, "OnEnable");
					Call (b, "Start");
				}
			// FixedUpdate runs once per Step with the scaled deltaTime, where Unity may run it
			// several times or not at all in a frame, at fixedDeltaTime.
			foreach (string message in new [] { "FixedUpdate", "Update", "LateUpdate" })
				foreach (Behaviour b in live)
					if (b.enabled && !b.gameObject.destroyed && b.gameObject.activeInHierarchy)
						Call (b, message);
		}

		internal static void Notify (Transform t, string message)
		{
			foreach (Behaviour b in t.gameObject.components.OfType<Behaviour> ().ToArray ())
				if (b.started && b.enabled)
					Call (b, message);
			foreach (Transform child in t.children.ToArray ())
				if (child.gameObject.activeSelf)
					Notify (child, message);
		}

		/// <summary>
		/// Calls the named method, public or private, with the value where it takes one; an
		/// exception is logged and the caller goes on, as in Unity.
		/// </summary>
		internal static bool Call (object target, string name, object value = null)
		{
			var key = (target.GetType (), name, value != null);
			if (!methods.TryGetValue (key, out MethodInfo m))
				methods [key] = m = target.GetType ().GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					.Where (x => x.Name == name && x.GetParameters ().Length <= 1)
					.OrderBy (x => x.GetParameters ().Length == (value == null ? 0 : 1) ? 0 : 1).FirstOrDefault ();
			if (m == null)
				return false;
			ParameterInfo[] ps = m.GetParameters ();
			try {
				m.Invoke (target, ps.Length == 0 ? null : new [] { value == null || ps [0].ParameterType.IsInstanceOfType (value) ? value : System.Convert.ChangeType (value, ps [0].ParameterType, CultureInfo.InvariantCulture) });
			} catch (TargetInvocationException e) {
				Debug.LogException (e.InnerException);
			}
			return true;
		}
	}

	public static class Time
	{
		public static float deltaTime, time, timeScale = 1, fixedDeltaTime = 0.02f;
	}

	public enum RuntimePlatform { LinuxPlayer, IPhonePlayer, Android }

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static bool hasQuit;
		public static int loadedLevel { get { return Engine.loadedScene; } }
		public static void LoadLevel (int index) { Engine.LoadScene (index); }
		public static void OpenURL (string url) { Debug.Log ("Open " + url); }
		public static void Quit ()
		{
			hasQuit = true;
			Debug.Log ("Application quit");
		}
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values live in memory only and Engine.Reset clears them, where Unity's PlayerPrefs
		/// persist across runs.
		/// </summary>
		public static SortedDictionary<string, object> values = new SortedDictionary<string, object> ();
		public static int GetInt (string key, int defaultValue = 0) { return values.TryGetValue (key, out object v) && v is int i ? i : defaultValue; }
		public static void SetInt (string key, int value) { values [key] = value; }
		public static string GetString (string key, string defaultValue = "") { return values.TryGetValue (key, out object v) && v is string s ? s : defaultValue; }
		public static void SetString (string key, string value) { values [key] = value; }
		public static void DeleteAll () { values.Clear (); }
	}

	public static class Debug
	{
		public static void Log (object message) { System.Console.WriteLine (message); }
		public static void LogWarning (object message) { Log ("Warning: " + message); }
		public static void LogError (object message) { Log ("Error: " + message); }
		public static void LogException (System.Exception exception) { Log ("Exception: " + exception.GetType ().Name + ": " + exception.Message); }
	}

	public static class Screen
	{
		public static int width = 1080, height = 1920;
	}

	public struct Touch
	{
		public int fingerId;
		public Vector2 deltaPosition;
	}

	/// <summary>The host sets what is pressed for one frame.</summary>
	public static class Input
	{
		public static bool[] mouseDown = new bool [3];
		public static Touch[] touches = new Touch [0];
		public static Vector3 mousePosition;
		public static int touchCount { get { return touches.Length; } }
		public static bool GetMouseButtonDown (int button) { return mouseDown [button]; }
		public static Touch GetTouch (int index) { return touches [index]; }
	}

	public class WWW
	{
		public static string EscapeURL (string s) { return System.Net.WebUtility.UrlEncode (s); }
	}

	public class ContextMenu : System.Attribute
	{
		public ContextMenu (string itemName) { }
	}

	public class ExecuteInEditMode : System.Attribute { }
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public int buildIndex;
	}

	public static class SceneManager
	{
		public static Scene GetActiveScene () { return new Scene { buildIndex = Engine.loadedScene }; }
		public static void LoadScene (int sceneBuildIndex) { Engine.LoadScene (sceneBuildIndex); }
	}
}

namespace UnityEngine.EventSystems
{
	public class EventSystem
	{
		public static EventSystem current = new EventSystem ();
		/// <summary>
		/// This always returns false, so no touch is taken as landing on UI, unlike Unity, which
		/// checks what lies under the pointer.
		/// </summary>
		public bool IsPointerOverGameObject (int pointerId) { return false; }
	}
}
