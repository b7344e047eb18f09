/*
 * Checks the scoring rules of a round and the branches that the score screen and ad results take.
 * Each scoring test starts from Round: a fresh launch, then play, then the push. Three texts show
 * the score: Last holds the newest hit, Pending the earlier hits waiting to be added, and Total
 * what has trickled in. The assertions fix how a hit moves between them and what a multiplier or a
 * setting changes.
 */
using UnityEngine;
using Xunit;

/// <summary>The rules and branches that the round, the score screen and the ads rest on.</summary>
public class RuleTests : Play {
	/// <summary>
	/// The platform argument picks which leaderboards the round reports to, as the Android test
	/// shows.
	/// </summary>
	static void Round (RuntimePlatform platform = RuntimePlatform.LinuxPlayer, System.Action device = null) {
		Launch (platform, device);
		Do ("tap Menu PlayGame", Push);
	}

	/// <summary>
	/// Head 15 sets FATAL x3 and adds no points of its own. Pending shows the multiplier beside
	/// 5000 + 6000 while Spine 4 is still Last, and the total is 3 × 15000 = 45000. A second Head
	/// 15 adds 3 × 16500 = 49500, for 94500, and shows no second FATAL word.
	/// </summary>
	[Fact]
	public void TheFatalMultiplierAppliesOnceAndShowsItsWordOnce () {
		Round ();
		Do ("hit Spine 5", "hit Spine 6", "hit Head 15", "hit Spine 4");
		Assert.Equal ("FATAL x3", Get<copyCamera> ("Word").text.text);
		Assert.Equal ("3x +11000", Text ("Pending"));
		Do ("wait 9");
		Assert.Equal ("45000", Text ("Total"));
		Do ("hit Head 15", "wait 5");
		Assert.Equal ("94500", Text ("Total"));
		Assert.Single (Engine.objects, o => o.name == "Word" && o.GetComponent<copyCamera> ().text.text.StartsWith ("FATAL"));
	}

	/// <summary>
	/// A hit of 12 scores 13200, which is 1.1 × 12000. Words show on the first and fourth hits
	/// only. Pending holds the three earlier hits, 3 × 13200 = 39600, while the fourth is Last.
	/// </summary>
	[Fact]
	public void BreakingHitsShowWordsOnTheFirstAndEveryThirdHit () {
		Round ();
		Do ("hit Spine 12");
		Assert.Equal ((1, "+13200"), (Count ("Word"), Text ("Last")));
		Do ("hit Spine 12", "hit Spine 12");
		Assert.Equal (1, Count ("Word"));
		Do ("hit Spine 12");
		Assert.Equal (2, Count ("Word"));
		Assert.Equal ("+39600", Text ("Pending"));
	}

	/// <summary>
	/// With slow and words off and blood on, the head hit keeps a time scale of 1, shows no word
	/// and leaves the car with one child. The next hit still scores 13200.
	/// </summary>
	[Fact]
	public void TheLevelsSettingsReachTheRound () {
		Round ();
		Do ("tap Settings toggleBlood", "tap BloodOfferAd startSearch", "wait 0.1", "tap Settings toggleSlow", "tap Settings toggleWords", "tap Settings toggleBlood", "hit Head 15", "wait 0.1");
		Assert.Equal (1, Time.timeScale);
		Assert.Equal (0, Count ("Word"));
		Assert.Equal (1, Get<Transform> ("Car").childCount);
		Do ("hit Spine 12");
		Assert.Equal ("+13200", Text ("Last"));
	}

	/// <summary>
	/// After 1.3 seconds Last joins Pending. 1.04 seconds more moves only part of it into Total,
	/// and a new hit then moves the rest at once, giving 11000 with +3000 as Last.
	/// </summary>
	[Fact]
	public void TheTrickleMovesThePendingSumIntoTheTotal () {
		Round ();
		Do ("hit Spine 5", "hit Spine 6");
		Assert.Equal (("+5000", "+6000"), (Text ("Pending"), Text ("Last")));
		Do ("wait 1.3");
		Assert.Equal (("+11000", ""), (Text ("Pending"), Text ("Last")));
		Do ("wait 1.04");
		int total = int.Parse (Text ("Total"));
		Assert.InRange (total, 1, 10999);
		Do ("hit Spine 3");
		Assert.Equal ("11000", Text ("Total"));
		Assert.Equal ("+3000", Text ("Last"));
		Do ("wait 4");
		Assert.Equal (("14000", ""), (Text ("Total"), Text ("Pending")));
	}

	/// <summary>
	/// The countdown waits for Pending to empty, which takes more than 3 seconds here. Moving the
	/// hips hides the countdown, and the end screen then comes between 2.9 and 5.9 seconds later.
	/// </summary>
	[Fact]
	public void TheCountdownWaitsForTheTrickleAndRestartsWhenTheHipsMove () {
		Round ();
		Do ("hit Spine 5", "wait 3");
		Assert.NotEqual ("", Text ("Pending"));
		Assert.False (Shown ("Three"));
		Do ("wait 1.2");
		Assert.True (Shown ("Three"));
		Get<Transform> ("Hips").position += Vector3.up;
		Do ("wait 0.4");
		Assert.False (Shown ("Three"));
		Do ("wait 2.5");
		Assert.False (Shown ("EndLevel"));
		Do ("wait 3");
		Assert.True (Shown ("EndLevel"));
	}

	/// <summary>
	/// A stored high of 99999 beats this round's 5000, so it stays and Result shows it.
	/// </summary>
	[Fact]
	public void ALowerRoundKeepsTheBestScore () {
		Round (device: () => PlayerPrefs.SetString ("high", "99999"));
		Do ("hit Spine 5", "wait 10");
		Assert.Equal ("Hi Score: 99999", Text ("Result"));
		Assert.Equal ("99999", PlayerPrefs.GetString ("high"));
		Assert.True (Shown ("ShowScores"));
	}

	/// <summary>
	/// Offline, Result says so and the high score stays empty.
	/// </summary>
	[Fact]
	public void SignedOutTheScoreIsNotSaved () {
		Round (device: () => Social.online = false);
		Do ("hit Spine 5", "wait 10");
		Assert.Equal ("Offline Mode\nScore not saved", Text ("Result"));
		Assert.Equal ("", PlayerPrefs.GetString ("high"));
	}

	/// <summary>
	/// On Android the cumulative board adds the round's 5000 to the player's server entry of 7000,
	/// giving 12000 in cumScore and on the board; the rival's entry plays no part. The regular
	/// board gets 5000.
	/// </summary>
	[Fact]
	public void OnPhonesTheCumulativeBoardStartsFromTheServersEntry () {
		const string board = "YOUR_GPGS_CUMULATIVE_LEADERBOARD_ID";
		Round (RuntimePlatform.Android, () => Social.boards [board] = new () { ["rival"] = 100, ["player"] = 7000 });
		Do ("hit Spine 5", "wait 10");
		Assert.Equal ("12000", PlayerPrefs.GetString ("cumScore"));
		Assert.Equal (12000, Social.boards [board] ["player"]);
		Assert.Equal (5000, Social.boards [GPGSIds.leaderboard_ragdoll_push_leaderboard] ["player"]);
	}

	/// <summary>
	/// A skipped ad grants nothing and shows its own panel, while a failed ad grants. With no ad at
	/// all, the power grant comes between 9 and 10.1 seconds after the tap.
	/// </summary>
	[Fact]
	public void ASkippedAdGrantsNothingWhileAFailedOrMissingAdGrants () {
		Launch ();
		Do ("ad skipped", "tap Characters switchChars 1", "tap CharOfferAd startSearch", "wait 0.1");
		Assert.Equal (0, Pref ("watchedCharAd"));
		Assert.True (Shown ("CharOfferSkipped"));
		Do ("ad failed", "tap Characters switchChars 1", "tap CharOfferAd startSearch", "wait 0.1");
		Assert.Equal (1, Pref ("watchedCharAd"));
		Do ("ad none", "tap Menu PlayGame", "tap PowerButton openMenu", "tap PowerPromptAd startSearch", "wait 9");
		Assert.Equal (500, Get<playerController> ("Player").force);
		Do ("wait 1.1");
		Assert.Equal (1000, Get<playerController> ("Player").force);
	}
}
