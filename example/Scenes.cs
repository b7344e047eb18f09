/*
 * Builds the two scenes in code: Register stores Menu at build index 2 and Level at 3, and
 * Engine.LoadScene runs them after clearing the old objects. Small helpers create objects, which
 * the GameObject constructor enters into Engine.objects. They also add one component, make labels
 * and hidden skins, and take prefabs out of the scene. Offer and Settings set same-named fields on
 * several script classes through dynamic, so a missing field fails only while the scene is built.
 * Figure assembles the ragdoll that Level uses for the player and Street uses for a pedestrian.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

/// <summary>
/// The host's part of the scenes, built in code from the game's classes with their fields set as
/// the editor would have saved them: the menu at build index 2, the first level right after it.
/// </summary>
public static class Scenes {
	/// <summary>
	/// Paired by index with heights: each bone sits that many units above its figure's root, for
	/// example Head at 1.8.
	/// </summary>
	static readonly string[] bones = { "Hips", "Legs", "Spine", "Head" };
	static readonly float[] heights = { 1, 0.5f, 1.4f, 1.8f };

	public static void Register () {
		Engine.scenes [2] = Menu;
		Engine.scenes [3] = Level;
	}

	static GameObject Obj (string name, Transform parent = null, bool active = true) {
		GameObject g = new GameObject (name);
		// The parent setter keeps world position, so callers that want an offset from the parent
		// set localPosition afterwards, as Figure does.
		g.transform.parent = parent;
		g.SetActive (active);
		return g;
	}

	static T Add<T> (string name, Transform parent = null, bool active = true) where T : Component {
		return Obj (name, parent, active).AddComponent<T> ();
	}

	static Text Label (string name, string text, Transform parent = null) {
		Text t = Add<Text> (name, parent);
		t.text = text;
		return t;
	}

	static GameObject[] Skins (Transform parent, params string[] names) {
		return names.Select (n => Obj (n, parent, false)).ToArray ();
	}

	static Transform Prefab (GameObject g) {
		// Removing it from Engine.objects keeps it out of Find, updates and Raycast, while
		// Instantiate can still clone it into the scene.
		Engine.Prefab (g);
		return g.transform;
	}

	/// <summary>A hidden offer panel whose yes button holds the ad script T.</summary>
	static T Offer<T> (string name, string prompt, AudioSource sfx) where T : Component {
		GameObject panel = Obj (name, null, false);
		T script = Add<T> (name + "Ad", panel.transform);
		// dynamic lets one helper set the same field names on whichever T is given; a field that T
		// lacks throws at run time, when the scene is built.
		dynamic ad = script;
		// The script sits on the yes button itself; the panel is its parent, which callers reach
		// through transform.parent.
		ad.yesButton = script.gameObject;
		ad.noButton = Obj (name + "No", panel.transform);
		ad.text = Label (name + "Text", prompt, panel.transform);
		ad.adSkipped = Obj (name + "Skipped", null, false);
		ad.aSource = sfx;
		ad.aClip = new AudioClip ("click");
		return script;
	}

	/// <summary>The slow motion, words and blood toggles; on the menu (no player) isMM is set.</summary>
	static void Settings (Transform parent, playerController pc, GameObject bloodOffer, AudioSource sfx) {
		GameObject g = Obj ("Settings", parent);
		foreach (dynamic s in new Component [] { g.AddComponent<slowOnOff> (), g.AddComponent<wordsOnOff> (), g.AddComponent<bloodOnOff> () }) {
			s.pc = pc;
			s.isMM = pc == null;
			s.aSource = sfx;
			s.aClip = new AudioClip ("click");
			// Each label is named after its script class, for example slowOnOff, so the host can
			// find or show it by that name.
			s.t = Label ((string)s.GetType ().Name, "", g.transform);
		}
		g.GetComponent<bloodOnOff> ().bloodOffer = bloodOffer;
	}

	/// <summary>
	/// A ragdoll under root: limbs with bodies and sphere colliders, following the bones of a hidden
	/// dummy, whose bones are paired with those of the animated rig.
	/// </summary>
	static ragdollOptions Figure (GameObject root) {
		ragdollOptions ragdoll = root.AddComponent<ragdollOptions> ();
		// Rig and dummy are separate roots, not children of the figure, so moving the figure does
		// not carry them; both start at its position.
		Transform rig = Obj (root.name + "Rig").transform, dummy = Obj (root.name + "Dummy").transform;
		rig.position = dummy.position = root.transform.position;
		dummyOptions options = dummy.gameObject.AddComponent<dummyOptions> ();
		options.connectedRagdoll = root.transform;
		options.renderDummy = false;
		dummy.gameObject.AddComponent<Animator> ();
		dummy.gameObject.AddComponent<secretFollow> ().target = rig;
		ragdoll.connectedDummy = dummy;
		for (int i = 0; i < bones.Length; i++) {
			Vector3 at = new Vector3 (0, heights [i], 0);
			Obj ("rig" + bones [i], rig).transform.localPosition = at;
			Transform bone = Obj ("dummy" + bones [i], dummy).transform;
			bone.localPosition = at;
			// Each dummy bone gets a disabled Renderer; findAllRenderers is called only after the
			// loop, once all four exist.
			bone.gameObject.AddComponent<Renderer> ().enabled = false;
			limbFollow limb = Add<limbFollow> (bones [i], root.transform);
			limb.transform.localPosition = at;
			limb.gameObject.AddComponent<SphereCollider> ().radius = 0.25f;
			limb.rb = limb.gameObject.AddComponent<Rigidbody> ();
			// Limbs start kinematic with their following disabled; nothing here turns them on.
			limb.rb.isKinematic = true;
			limb.target = bone;
			limb.followRotation = limb.followPosition = true;
			limb.rotationStrength = 10;
			limb.positionalStrength = 50;
			limb.enabled = false;
			// List order follows bones, so index 0 is Hips, which Level uses as the player's hips
			// and camera target.
			ragdoll.limbFollowList.Add (limb);
		}
		dummy.GetComponent<secretFollow> ().ChildrenOnly ();
		options.findAllRenderers ();
		return ragdoll;
	}

	static void Menu () {
		AudioSource sfx = Add<AudioSource> ("Sfx");
		AudioClip click = new AudioClip ("click");

		GameObject music = Obj ("Music");
		SaveMusic save = music.AddComponent<SaveMusic> ();
		save.aSource = music.AddComponent<AudioSource> ();
		save.aSource.clip = new AudioClip ("music");
		save.fullLoud = music.AddComponent<AudioSource> ();
		save.restorePurchase = music.AddComponent<Purchaser> ();
		save.clip = click;
		save.x = Obj ("MusicOff", music.transform, false);
		muteAllSound sound = Add<muteAllSound> ("Sound");
		sound.aSource = sound.gameObject.AddComponent<AudioSource> ();
		sound.clip = click;
		sound.x = Obj ("SoundOff", sound.transform, false);

		save.bbs = Add<blockBounceScript> ("SignIn");
		save.bbs.aSource = sfx;
		save.bbs.failSound = new AudioClip ("fail");
		// One failure panel is shared by the sign-in block and the music script; the message label
		// sits inside it, so it shows only with the panel.
		save.bbs.failure = save.failure = Obj ("Failure", null, false);
		save.message = Label ("Message", "", save.failure.transform);

		Add<MainMenu> ("Menu");
		Add<quitGame> ("Quit");
		PlayerSelect select = Add<PlayerSelect> ("Characters");
		select.skins = Skins (select.transform, "Casual", "Suit", "Sport");
		select.charSwitchOffer = Offer<watchAdChar> ("CharOffer", "Unlock characters?", sfx).transform.parent.gameObject;
		select.charSwitchOffer.AddComponent<OnEnabledEnable> ().objs = new [] { Obj ("Dim", null, false) };
		select.aSource = sfx;
		select.aClip = click;

		showIncompleteMenu settings = Add<showIncompleteMenu> ("SettingsButton");
		settings.go = Obj ("SettingsPanel", null, false);
		settings.aSource = sfx;
		settings.aClip = click;
		Settings (settings.go.transform, null, Offer<watchAdBlood> ("BloodOffer", "Unlock blood?", sfx).transform.parent.gameObject, sfx);

		removeAdsButton removeAds = Add<removeAdsButton> ("RemoveAds");
		removeAds.aSource = sfx;
		removeAds.aClip = click;
		removeAds.offer = Obj ("RemoveAdsOffer", null, false);
		Add<sendEmail> ("Feedback");
		Add<showLeaderBoard> ("Scores");
	}

	static void Level () {
		AudioSource sfx = Add<AudioSource> ("Sfx");
		AudioClip click = new AudioClip ("click");

		GameObject player = Obj ("Player");
		playerController pc = player.AddComponent<playerController> ();
		pc.realAnim = player.AddComponent<Animator> ();
		pc.limbs = Figure (player);
		// The loop below reads a collisionReport from each limb and fails on a limb without one,
		// so addCollisionReport has to run first.
		pc.limbs.addCollisionReport ();
		foreach (limbFollow limb in pc.limbs.limbFollowList) {
			collisionReport report = limb.GetComponent<collisionReport> ();
			report.myLimb = limb;
			report.myRb = limb.rb;
			// Only the Head limb is fatal, with multiplier 3; Hips, Legs and Spine get 1.
			report.isFatal = limb.name == "Head";
			report.fatalityVel = 10;
			report.mp = report.isFatal ? 3 : 1;
		}
		pc.dummyAnim = pc.limbs.connectedDummy.GetComponent<Animator> ();
		pc.skins = Skins (player.transform, "Casual", "Suit", "Sport");
		pc.myHips = pc.myCamTarget = pc.limbs.limbFollowList [0].transform;
		pc.audioSource = sfx;
		pc.enterSlowmo = new AudioClip ("slowIn");
		pc.leaveSlowmo = new AudioClip ("slowOut");
		pc.boneBreaks = new [] { new AudioClip ("snap") };
		pc.collisions = new [] { new AudioClip ("crash") };
		pc.genericCollision = new [] { new AudioClip ("thump") };
		pc.coin = new AudioClip ("coin");
		// The blood splashes and the floating word are prefabs: they are out of the scene and
		// cloned by Instantiate.
		pc.blood = new [] { Prefab (Obj ("Blood0")), Prefab (Obj ("Blood1")) };
		copyCamera word = Add<copyCamera> ("Word");
		word.text = word.gameObject.AddComponent<Text> ();
		pc.floatText = Prefab (word.gameObject);
		pc.canvas = Obj ("Canvas").transform;
		pc.totalScoreDisplay = Label ("Total", "0", pc.canvas);
		pc.cumulitiveScore = Label ("Pending", "", pc.canvas);
		pc.lastScore = Label ("Last", "", pc.canvas);
		// Adding a RectTransform replaces the object's default Transform, because the stub keeps
		// one Transform per object.
		pc.timer = Obj ("Timer", null, false).AddComponent<RectTransform> ();
		pc.timerFill = Add<Image> ("TimerFill", pc.timer);
		pc.cdTimes = new [] { Obj ("Three", null, false), Obj ("Two", null, false), Obj ("One", null, false) };

		powerSlider slider = Add<powerSlider> ("Slider");
		slider.pc = pc;
		pc.slider = slider.gameObject;
		// A force of 500 equals the slider at 0.5 of the default 1000 limit.
		pc.force = 500;
		showIncompleteMenu powerButton = Add<showIncompleteMenu> ("PowerButton");
		watchAd power = Offer<watchAd> ("PowerPrompt", "2x Power Limit?", sfx);
		power.affectedOBJ = slider.gameObject;
		power.button = powerButton.gameObject;
		// The button and the player share one prompt panel, so opening it from either side shows
		// the same object.
		powerButton.go = pc.powerLimitPrompt = power.transform.parent.gameObject;
		powerButton.aSource = sfx;
		powerButton.aClip = click;
		pc.skippedAdOBJ = power.adSkipped;

		Camera cam = pc.myCam = Add<Camera> ("Camera");
		cam.transform.position = new Vector3 (0, 1.5f, -5);
		// View starts inactive and its follow script disabled, so the camera stays at (0, 1.5, -5)
		// until setViewSpecial enables following.
		viewButton view = Add<viewButton> ("View", null, false);
		view.follow = cam.gameObject.AddComponent<advacnedFollow> ();
		view.follow.target = pc.myHips;
		view.follow.enabled = false;
		pc.viewThing = view.gameObject;

		GameObject end = pc.endLevelUI = Obj ("EndLevel", null, false);
		showCompleteMenu scm = pc.scm = end.AddComponent<showCompleteMenu> ();
		scm.menuItem = Obj ("NextLevel", end.transform);
		scm.menuButton = Obj ("MenuButton", end.transform);
		scm.t = Label ("Final", "", end.transform);
		scm.q = Label ("Result", "", end.transform);
		scm.showScoreBoard = Add<showLeaderBoard> ("ShowScores", end.transform, false).gameObject;
		scm.aSource = sfx;
		scm.happySound = new AudioClip ("happy");
		scm.sadSound = new AudioClip ("sad");
		scm.errorSound = new AudioClip ("error");

		Settings (null, pc, Offer<watchAdBlood> ("BloodOffer", "Unlock blood?", sfx).transform.parent.gameObject, sfx);
		Add<reloadLEVEL> ("Reload");
		Add<showLeaderBoard> ("Scores");
		// Street comes last, so its objects follow the player's in Engine.objects; a name used in
		// both figures, such as Hips, is found on the player first by Find.
		Street ();
	}

	static void Street () {
		GameObject walker = Obj ("Pedestrian");
		// The pedestrian stands at (10, 0, 10) and the car at (-10, 0.5, 10), on the same z and 20
		// units apart.
		walker.transform.position = new Vector3 (10, 0, 10);
		StreetAI ai = walker.AddComponent<StreetAI> ();
		ai.myAnimator = walker.AddComponent<Animator> ();
		ai.Agent = walker.AddComponent<NavMeshAgent> ();
		ai.skins = Skins (walker.transform, "Male", "Female");
		ai.limbContainer = Figure (walker);
		ai.dummyAnimator = ai.limbContainer.connectedDummy.GetComponent<Animator> ();

		stopLightController lights = Add<stopLightController> ("Lights");
		lights.aWay = new [] { Add<carWayPoint> ("WayA") };
		lights.bWay = new [] { Add<carWayPoint> ("WayB") };
		// The car has no script of its own; only the host's hit command sets its velocity and
		// passes it as a collision.
		Rigidbody car = Add<Rigidbody> ("Car");
		car.gameObject.AddComponent<SphereCollider> ();
		car.transform.position = new Vector3 (-10, 0.5f, 10);

		rbTrigger crate = Add<rbTrigger> ("Crate");
		crate.rb = crate.gameObject.AddComponent<Rigidbody> ();
		crate.aSource = crate.gameObject.AddComponent<AudioSource> ();
		crate.aClip = new [] { new AudioClip ("crate") };
		rotate fan = Add<rotate> ("Fan");
		fan.v = Vector3.up;
		fan.speed = 90;
		scaleAndRandom tree = Add<scaleAndRandom> ("Tree");
		tree.transform.position = new Vector3 (-5, 5, 8);
		tree.size = 10;
		tree.rotateStr = 2;
		Add<printScreenHeight> ("ScreenHeight");
	}
}
