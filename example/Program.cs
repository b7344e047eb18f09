/*
 * Drives the game from text commands. Main clears the engine state, starts on the platform named
 * by the first argument, then passes each input line to Run until input ends or the game quits.
 * Run turns one command into one of these: input state, a message to a found object, a simulated
 * collision, a printout or a timed wait. Unless the named object is missing, Run then steps one
 * frame and clears the pressed state, so each press lasts exactly one frame.
 */
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

/// <summary>
/// The start: does the engine's part for the game's scripts. It builds the scenes, runs frames of
/// 0.02 s and reads one command a line, where a player would tap (README lists them).
/// </summary>
public static class Program {
	const float frame = 0.02f;

	public static void Main (string[] args) {
		Engine.Reset ();
		// Enum.Parse throws on a name that is not a RuntimePlatform member; with no argument the
		// Linux player is used.
		Start (args.Length > 0 ? System.Enum.Parse<RuntimePlatform> (args [0]) : RuntimePlatform.LinuxPlayer);
		string line;
		while (!Application.hasQuit && (line = System.Console.ReadLine ()) != null)
			Run (line);
	}

	/// <summary>Launches the game at the menu, on the device as it stands.</summary>
	public static void Start (RuntimePlatform platform) {
		Application.platform = platform;
		Scenes.Register ();
		Engine.LoadScene (2);
		Engine.Step (frame);
	}

	public static void Run (string line) {
		string[] w = line.Split (' ', System.StringSplitOptions.RemoveEmptyEntries);
		// The last word is parsed whatever the command is; a word that is not a number leaves 0,
		// so a bare wait runs no loop steps.
		float.TryParse (w.LastOrDefault (), NumberStyles.Float, CultureInfo.InvariantCulture, out float number);
		GameObject target = w.Length > 1 ? GameObject.Find (w [1]) : null;
		// Commands that address an object stop here when it is missing or inactive, because Find
		// skips inactive objects; click is left out because its second word is a coordinate.
		if (target == null && w.Length > 1 && new [] { "tap", "drag", "hit", "show" }.Contains (w [0])) {
			System.Console.WriteLine ("No active object " + w [1]);
			return;
		}
		switch (w.FirstOrDefault ()) {
		case "tap":
			target.SendMessage (w [2], w.Length > 3 ? (object)number : null);
			break;
		case "click":
			Input.mouseDown [0] = true;
			Input.mousePosition = new Vector3 (float.Parse (w [1], CultureInfo.InvariantCulture), number, 0);
			Input.touches = new [] { new Touch () };
			break;
		case "drag":
			Input.touches = new [] { new Touch { deltaPosition = new Vector2 (number, 0) } };
			target.SendMessage ("OnMouseDrag");
			break;
		case "hit":
			Hit (target, number);
			break;
		case "wait":
			// For example, wait 1 runs about 49 steps here plus the step after the switch, about
			// 50 frames of 0.02 s; float rounding of t may shift the count by one.
			for (float t = frame; t < number; t += frame)
				Engine.Step (frame);
			break;
		case "online":
			Social.online = w [1] == "yes";
			break;
		case "ad":
			Advertisement.next = w [1] == "none" ? null : System.Enum.Parse<ShowResult> (w [1], true);
			break;
		case "show":
			Show (target);
			break;
		case null:
			break;
		default:
			System.Console.WriteLine ("Unknown command " + w [0]);
			break;
		}
		Engine.Step (frame);
		Input.mouseDown [0] = false;
		Input.touches = new Touch [0];
	}

	/// <summary>The physics' report: what the object struck is the street's car, at that speed.</summary>
	static void Hit (GameObject struck, float speed) {
		GameObject car = GameObject.Find ("Car");
		if (!car) {
			System.Console.WriteLine ("No street in this scene");
			return;
		}
		Rigidbody rb = car.GetComponent<Rigidbody> ();
		rb.velocity = new Vector3 (speed, 0, 0);
		// The car's velocity is set first so that relativeVelocity carries the speed; the contact
		// is the struck object's own position, with an upward normal.
		struck.SendMessage ("OnCollisionEnter", new Collision { collider = car.GetComponent<Collider> (), relativeVelocity = rb.velocity, contacts = new [] { new ContactPoint { point = struck.transform.position, normal = Vector3.up } } });
	}

	static void Show (GameObject g) {
		if (g == null) {
			foreach (Text t in Engine.objects.Where (o => o.activeInHierarchy).SelectMany (o => o.GetComponents<Text> ()).Where (t => t.text != ""))
				System.Console.WriteLine (t.name + ": " + t.text.Replace ("\n", " "));
			foreach (var pref in PlayerPrefs.values)
				System.Console.WriteLine ("pref " + pref.Key + " = " + pref.Value);
			return;
		}
		System.Console.WriteLine (g.name + " at " + g.transform.position + " turned " + g.transform.eulerAngles);
		foreach (Component c in g.GetComponents<Component> ())
			System.Console.WriteLine ("  " + c.GetType ().Name + (c is Behaviour b ? " enabled=" + b.enabled : "") + string.Concat (c.GetType ().GetFields ().Select (f => " " + f.Name + "=" + Describe (f.GetValue (c)))));
	}

	static string Describe (object v) {
		// Object is UnityEngine.Object here, so a destroyed reference prints none through its bool
		// conversion.
		return v is Object o ? (o ? o.name : "none") : v is Quaternion q ? q.eulerAngles.ToString () : v is System.Collections.ICollection c ? c.Count + " items" : v + "";
	}
}
