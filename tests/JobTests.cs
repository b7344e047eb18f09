/*
 * Drives the example through its typed commands, one test per job: start-up and sign-in, the
 * store, audio, menus, characters, ads, settings, a scored round, the leaderboard, reload, the
 * camera, the ragdoll rig, pedestrians, traffic and props. Each test begins with Launch, a fresh
 * device with the random seed fixed at 1, so the waits and numbers asserted repeat from run to
 * run. State set in the device callback is in place before Program.Start. Assertions find scene
 * objects by name, so renaming an object breaks the test even when the game still works.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

/// <summary>One test a job, through the example's scenes.</summary>
public class JobTests : Play {
	/// <summary>
	/// A stored music value of 0 is applied at launch. With no purchase in the store, char and
	/// watchedCharAd both read 0. The sign-in panel is up by 2.5 seconds and gone 0.3 seconds
	/// later, with no failure panel.
	/// </summary>
	[Fact]
	public void LaunchAppliesStoredMusicSignsInAndResetsANonOwnersUnlocks () {
		Launch (device: () => { PlayerPrefs.SetInt ("music", 0); PlayerPrefs.SetInt ("char", 2); PlayerPrefs.SetInt ("watchedCharAd", 1); });
		Assert.True (Shown ("MusicOff"));
		Assert.False (Get<AudioSource> ("Music").isPlaying);
		Assert.Equal (0, Pref ("char"));
		Assert.Equal (0, Pref ("watchedCharAd"));
		Do ("wait 2.5");
		Assert.True (Shown ("SignIn"));
		Do ("wait 0.3");
		Assert.False (Shown ("SignIn"));
		Assert.False (Shown ("Failure"));
		Assert.Equal (0, Pref ("ownsDLC"));
	}

	/// <summary>
	/// Social.online is false only until "online yes", so the retry signs in within 3 seconds.
	/// Assert.Single checks that the fail sound was played exactly once.
	/// </summary>
	[Fact]
	public void FailedSignInPlaysTheFailSoundOnceShowsThePanelAndRetries () {
		Launch (device: () => Social.online = false);
		Do ("wait 3.5");
		Assert.True (Shown ("Failure"));
		Assert.Equal ("Unable to connect to Game Center\nLeaderboards Unavailable", Text ("Message"));
		Assert.Single (Get<AudioSource> ("Sfx").shots, c => c.name == "fail");
		Do ("online yes", "tap Music retry");
		Assert.False (Shown ("Failure"));
		Do ("wait 3");
		Assert.False (Shown ("SignIn"));
		Assert.True (Social.localUser.authenticated);
	}

	/// <summary>
	/// MarkOwned runs in the device callback, before Program.Start, so the store already holds the
	/// purchase when asked. 0.3 seconds is enough because the stub store answers with the next
	/// frame. Relaunch keeps PlayerPrefs, so the next start reads ownsDLC from there and unlocks
	/// level 9999.
	/// </summary>
	[Fact]
	public void RestoreMarksAnOwnerAndTheNextLaunchUnlocksAll () {
		Launch (device: () => UnityPurchasing.MarkOwned (Purchaser.kProductIDNonConsumable));
		Do ("wait 0.3");
		Assert.Equal (1, Pref ("ownsDLC"));
		Relaunch ();
		Assert.Equal (9999, Pref ("level"));
		Assert.Equal (1, Pref ("watchedCharAd"));
		Assert.False (Shown ("RemoveAds"));
	}

	/// <summary>
	/// Each tap flips the stored music value, 1 to 0 and back to 1.
	/// </summary>
	[Fact]
	public void MusicTogglesAndIsStored () {
		Launch ();
		Do ("tap Music pause");
		Assert.Equal (0, Pref ("music"));
		Assert.True (Shown ("MusicOff"));
		Do ("tap Music pause");
		Assert.Equal (1, Pref ("music"));
		Assert.True (Get<AudioSource> ("Music").isPlaying);
	}

	/// <summary>
	/// Muting sets AudioListener.volume to 0, and the second tap restores it to 1.
	/// </summary>
	[Fact]
	public void SoundMutesAndIsStored () {
		Launch ();
		Do ("tap Sound mute");
		Assert.Equal (0, Pref ("sound"));
		Assert.Equal (0, AudioListener.volume);
		Assert.True (Shown ("SoundOff"));
		Do ("tap Sound mute");
		Assert.Equal (1, AudioListener.volume);
	}

	/// <summary>
	/// Quitting only sets Application.hasQuit, so the same run can still tap PlayGame, which loads
	/// scene 3.
	/// </summary>
	[Fact]
	public void MainMenuQuitsAndPlays () {
		Launch ();
		Do ("tap Menu QuitGame");
		Assert.True (Application.hasQuit);
		Do ("tap Menu PlayGame");
		Assert.Equal (3, Application.loadedLevel);
		Assert.True (Shown ("Player"));
		Assert.True (Shown ("Music"));
	}

	/// <summary>
	/// Before the ad, switchChars 1 opens the offer and leaves char at 0. After the ad, -1 from 0
	/// wraps to 2 and 1 from 2 wraps back to 0, so there are three characters. A drag of 10 leaves
	/// a yaw of 358, 2 degrees back, wrapped into 0 to 360 by eulerAngles and compared to one
	/// decimal place.
	/// </summary>
	[Fact]
	public void CharactersAreGatedByTheAdThenWrapBothWaysAndTurnOnDrag () {
		Launch ();
		Do ("tap Characters switchChars 1");
		Assert.True (Shown ("CharOffer"));
		Assert.Equal (0, Pref ("char"));
		Do ("tap CharOfferAd startSearch", "wait 0.1");
		Assert.Equal (1, Pref ("watchedCharAd"));
		Do ("tap Characters switchChars -1");
		Assert.Equal (2, Pref ("char"));
		Assert.True (Shown ("Sport"));
		Assert.False (Shown ("Casual"));
		Do ("tap Characters switchChars 1");
		Assert.Equal (0, Pref ("char"));
		Do ("drag Characters 10");
		Assert.Equal (358, Get<Transform> ("Characters").eulerAngles.y, 1);
	}

	/// <summary>
	/// The ad raises force from 500 to 1000 and removes both the prompt and its button; volume is
	/// back at 1 afterwards.
	/// </summary>
	[Fact]
	public void ThePowerAdDoublesThePowerLimit () {
		Launch ();
		Do ("tap Menu PlayGame", "tap PowerButton openMenu", "tap PowerPromptAd startSearch", "wait 0.1");
		Assert.Equal (1000, Get<playerController> ("Player").force);
		Assert.False (Shown ("PowerPrompt"));
		Assert.False (Shown ("PowerButton"));
		Assert.Equal (1, AudioListener.volume);
	}

	/// <summary>
	/// Slow and words store 0 at the first tap. Blood stays 0 and opens its offer, and only after
	/// the offer's ad does the same toggle turn it on.
	/// </summary>
	[Fact]
	public void SettingsToggleAndAreStoredAndBloodIsGated () {
		Launch ();
		Do ("tap SettingsButton openMenu", "tap Settings toggleSlow", "tap Settings toggleWords", "tap Settings toggleBlood");
		Assert.Equal ("Slow: Off", Text ("slowOnOff"));
		Assert.Equal ("Words: Off", Text ("wordsOnOff"));
		Assert.Equal ((0, 0, 0), (Pref ("slow"), Pref ("words"), Pref ("blood")));
		Assert.True (Shown ("BloodOffer"));
		Do ("tap BloodOfferAd startSearch", "wait 0.1", "tap Settings toggleBlood");
		Assert.Equal ("Blood: On", Text ("bloodOnOff"));
		Assert.Equal (1, Pref ("blood"));
	}

	/// <summary>
	/// Head 15 then Spine 5 gives 15000: the spine's 5000 times the fatal multiplier of 3, traced
	/// in RuleTests. The 12 seconds cover the trickle and the countdown. After that the score is
	/// saved as the string high, submitted to the board, and level reads 2.
	/// </summary>
	[Fact]
	public void ARoundScoresTricklesCountsDownAndSubmits () {
		Launch ();
		string log = Output ("tap Menu PlayGame", Push, "hit Head 15", "hit Spine 5", "wait 12");
		Assert.DoesNotContain ("Exception", log);
		Assert.Equal ("15000", Text ("Total"));
		Assert.Equal ("Score: 15000", Text ("Final"));
		Assert.Equal ("Score Saved\nand Submitted!", Text ("Result"));
		Assert.Equal (2, Pref ("level"));
		Assert.Equal ("15000", PlayerPrefs.GetString ("high"));
		Assert.Equal (15000, Social.boards ["ragdollpushleaderboard"] ["player"]);
	}

	/// <summary>
	/// The stub leaderboard UI prints each entry to the console, which Output captures.
	/// </summary>
	[Fact]
	public void TheLeaderboardIsShown () {
		Launch (device: () => Social.boards ["ragdollpushleaderboard"] = new () { ["rival"] = 700 });
		Assert.Contains ("Leaderboard ragdollpushleaderboard: rival 700", Output ("tap Scores viewScores"));
	}

	/// <summary>
	/// Output captures the Open line, which carries a mailto link with a URL-encoded subject.
	/// </summary>
	[Fact]
	public void FeedbackOpensTheMailAddress () {
		Launch ();
		Assert.Contains ("Open mailto:feedback@studio.example?subject=Ragdoll%20Push%20Suggestion", Output ("tap Feedback send"));
	}

	/// <summary>
	/// Reloading after scored hits restores a time scale of 1, clears Last and brings the power
	/// slider back.
	/// </summary>
	[Fact]
	public void ReloadStartsTheLevelAfresh () {
		Launch ();
		Do ("tap Menu PlayGame", Push, "hit Head 15", "hit Spine 5", "wait 0.5", "tap Reload reloadLevel");
		Assert.Equal (1, Time.timeScale);
		Assert.Equal ("", Text ("Last"));
		Assert.True (Shown ("Slider"));
	}

	/// <summary>
	/// A slider value of 0.8 gives a push of 800, so the spine's z velocity should be 800 × 0.02 =
	/// 16, to three decimals. The slider is hidden once the push is given.
	/// </summary>
	[Fact]
	public void ThePowerSliderSetsThePush () {
		Launch ();
		Do ("tap Menu PlayGame", "tap Slider setPower 0.8", Push);
		Assert.Equal (800 * 0.02f, Get<Rigidbody> ("Spine").velocity.z, 3);
		Assert.False (Shown ("Slider"));
	}

	/// <summary>
	/// Before the push the camera holds at z = -5. Half a second after it, the camera is at -10 and
	/// pitched down, with x above 0.
	/// </summary>
	[Fact]
	public void TheChaseCameraFollowsOnlyAfterThePush () {
		Launch ();
		Do ("tap Menu PlayGame", "wait 0.5");
		Assert.Equal (-5, Get<Transform> ("Camera").position.z);
		Do (Push, "wait 0.5");
		Assert.True (Shown ("View"));
		Assert.Equal (-10, Get<Transform> ("Camera").position.z, 3);
		Assert.True (Get<Transform> ("Camera").eulerAngles.x > 0);
	}

	/// <summary>
	/// The dummy bone is hidden and follows the rig, and every limb reports collisions to the
	/// player's controller. After the push only the last two of the four limb followers stay
	/// enabled. A follower on a bare new object must not throw within 0.02 seconds. Moving the bone
	/// forward then drives the head forward, kinematic mode puts the head at the bone, and
	/// renderDummy shows the dummy within 0.04 seconds.
	/// </summary>
	[Fact]
	public void TheRigFollowsTheHiddenDummy () {
		Launch ();
		Do ("tap Menu PlayGame");
		ragdollOptions ragdoll = Get<ragdollOptions> ("Player");
		Transform head = Get<Transform> ("Head"), bone = Get<Transform> ("dummyHead");
		Assert.False (bone.GetComponent<Renderer> ().enabled);
		Assert.Same (Get<Transform> ("rigHead"), bone.GetComponent<secretFollow> ().target);
		Assert.All (ragdoll.limbFollowList, l => Assert.Same (ragdoll.GetComponent<playerController> (), l.GetComponent<collisionReport> ().listener));
		Do (Push);
		Assert.Equal (new [] { false, false, true, true }, ragdoll.limbFollowList.Select (l => l.enabled));
		new GameObject ("Loose").AddComponent<limbFollow> ().target = bone;
		Assert.DoesNotContain ("Exception", Output ("wait 0.02"));
		bone.localPosition += Vector3.forward;
		Do ("wait 0.04");
		Assert.True (head.GetComponent<Rigidbody> ().velocity.z > 0);
		Do ("tap Player makeAllKinematic");
		Assert.Equal (bone.localPosition.z, head.localPosition.z, 3);
		Do ("tap Player makeAllDynamic");
		Assert.False (head.GetComponent<Rigidbody> ().isKinematic);
		Get<dummyOptions> ("PlayerDummy").renderDummy = true;
		Do ("wait 0.04");
		Assert.True (bone.GetComponent<Renderer> ().enabled);
	}

	/// <summary>
	/// A pedestrian shows one skin and is walking by 6.1 seconds. With its agent's speed set to 0,
	/// it stops within 0.6 seconds. Ragdollize leaves every limb dynamic, with no limb still
	/// following.
	/// </summary>
	[Fact]
	public void PedestriansIdleWalkGetStuckAndRagdollize () {
		Launch ();
		Do ("tap Menu PlayGame");
		StreetAI ai = Get<StreetAI> ("Pedestrian");
		Assert.Equal (1, ai.skins.Count (s => s.activeSelf));
		Do ("wait 6.1");
		Assert.True (ai.isWalking);
		Assert.EndsWith ("_Walk", ai.myAnimator.state);
		ai.Agent.speed = 0;
		Do ("wait 0.6");
		Assert.False (ai.isWalking);
		Assert.True (ai.Agent.isStopped);
		Do ("tap Pedestrian Ragdollize");
		Assert.All (ai.limbContainer.limbFollowList, l => Assert.False (l.rb.isKinematic || l.enabled));
	}

	/// <summary>
	/// The two waypoints start opposite, and WayA has flipped by 11.6 seconds.
	/// </summary>
	[Fact]
	public void TrafficLightsAlternateTheWaypoints () {
		Launch ();
		Do ("tap Menu PlayGame");
		bool a = Get<carWayPoint> ("WayA").canContinue;
		Assert.NotEqual (a, Get<carWayPoint> ("WayB").canContinue);
		Do ("wait 11.6");
		Assert.NotEqual (a, Get<carWayPoint> ("WayA").canContinue);
	}

	/// <summary>
	/// Entering play prints 1920. A crate sleeps until it is hit, then plays its sound at volume
	/// 0.5. By then the fan's yaw lies between 80 and 100 degrees, and the tree's scaler sets its
	/// scale to 2.
	/// </summary>
	[Fact]
	public void PropsWakeWithSoundSpinAndVaryByHeight () {
		Launch ();
		Assert.Contains ("1920", Output ("tap Menu PlayGame"));
		Assert.True (Get<rbTrigger> ("Crate").sleep);
		Do ("hit Crate 4", "wait 1");
		Assert.False (Get<rbTrigger> ("Crate").sleep);
		Assert.True (Get<AudioSource> ("Crate").isPlaying);
		Assert.Equal (0.5f, Get<AudioSource> ("Crate").volume);
		Assert.InRange (Get<Transform> ("Fan").eulerAngles.y, 80, 100);
		Do ("tap Tree scaler");
		Assert.Equal (2, Get<Transform> ("Tree").localScale.x, 3);
	}

	/// <summary>
	/// Each opener also shows its linked object, and the dim backdrop goes away with the ad that
	/// closes the character offer.
	/// </summary>
	[Fact]
	public void OffersAndMenusOpenWithTheirLinkedObjects () {
		Launch ();
		Do ("tap RemoveAds removeAdsOffer", "tap SettingsButton openMenu", "tap Characters switchChars 1");
		Assert.True (Shown ("RemoveAdsOffer"));
		Assert.True (Shown ("SettingsPanel"));
		Assert.True (Shown ("Dim"));
		Do ("tap CharOfferAd startSearch", "wait 0.1");
		Assert.False (Shown ("Dim"));
	}
}
