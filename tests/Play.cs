using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in's state is static.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>Plays the example's scenes with its typed commands.</summary>
public class Play {
	protected const string Push = "click 540 960";

	/// <summary>A fresh device, set up as the test says, then the launch.</summary>
	protected static void Launch (RuntimePlatform platform = RuntimePlatform.LinuxPlayer, System.Action device = null) {
		Engine.Reset ();
		Random.InitState (1);
		device?.Invoke ();
		Program.Start (platform);
	}

	/// <summary>The next launch on the same device.</summary>
	protected static void Relaunch () {
		Engine.objects.Clear ();
		Program.Start (Application.platform);
	}

	protected static void Do (params string[] lines) {
		foreach (string line in lines)
			Program.Run (line);
	}

	protected static string Output (params string[] lines) {
		var output = new System.IO.StringWriter ();
		System.IO.TextWriter console = System.Console.Out;
		System.Console.SetOut (output);
		try {
			Do (lines);
		} finally {
			System.Console.SetOut (console);
		}
		return output.ToString ();
	}

	protected static T Get<T> (string name) { return GameObject.Find (name).GetComponent<T> (); }
	protected static string Text (string name) { return Get<Text> (name).text; }
	protected static bool Shown (string name) { return GameObject.Find (name) != null; }
	protected static int Pref (string key) { return PlayerPrefs.GetInt (key); }
	protected static int Count (string name) { return Engine.objects.Count (o => o.name == name); }
}
