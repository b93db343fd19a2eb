/*
 * xUnit tests that drive the host's level through Program's Launch and Tap and the player loop's
 * Run and Frame, then read the controller, the cars, the console log and PlayerPrefs. The
 * constructor resets the shared static state before each test: it sends console output to a fresh
 * StringWriter, wipes PlayerPrefs, drops the Communicator instance, clears the editor flag,
 * activates the Play Games platform anew and signs out. Log checks count exact substrings of
 * everything written since then, so both a message's wording and how often it appears matter.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using GooglePlayGames;
using UnityEngine;
using Xunit;
using static Program;
using static UnityEngine.PlayerLoop;

// The engine's state is static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Tests
{
	private StringWriter log = new StringWriter();
	private gameServicesManager services = gameServicesManager.getInstance();
	/// <summary>
	/// A property rather than a field: field initializers run before the constructor sets
	/// Communicator.instance to null, so a field would hold the value from before that reset.
	/// </summary>
	private Communicator stats => Communicator.GetInstance();

	public Tests()
	{
		Console.SetOut(log);
		PlayerPrefs.DeleteAll();
		Communicator.instance = null;
		Application.isEditor = false;
		PlayGamesPlatform.Activate();
		services.signOutUser();
	}

	/// <summary>
	/// Regex.Escape makes the text literal, so dots or brackets in it match themselves; matches do
	/// not overlap.
	/// </summary>
	private int Count(string text) => Regex.Matches(log.ToString(), Regex.Escape(text)).Count;

	private void LoggedOnce(params string[] texts)
	{
		foreach (string text in texts)
			Assert.Equal(1, Count(text));
	}

	/// <summary>
	/// Distance from the track's centre in the x-z plane: about 3 in the inner lane and 3.3 in the
	/// outer.
	/// </summary>
	private static float Radius(AiCarFollowScript car) => MathF.Sqrt(car.transform.position.x * car.transform.position.x + car.transform.position.z * car.transform.position.z);

	// Starts the run and moves into the lane the rival has picked by then.
	private void Crash()
	{
		Tap(480, 270);
		// After 0.8 seconds the rival has chosen a lane; a second tap moves the player into it
		// when they differ, then up to 300 frames, 6 seconds at 0.02 each, wait for gameState 2.
		Run(0.8f);
		if (player.isInner != rival.isInner)
			Tap(480, 270);
		for (int frame = 0; frame < 300 && stats.gameState != 2; frame++)
			Frame();
	}

	[Fact]
	public void LaunchWaitsFrozenSizesLabelsShowsBestAndSignsIn()
	{
		Launch();
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(20, game.tapToStart.fontSize);
		Assert.Equal(86, game.score.fontSize);
		Assert.Equal("", game.highScore.text);
		Assert.True(services.isUserLoggedIn());
		// Set between the two launches, so the best label must come from PlayerPrefs when the
		// level loads again.
		PlayerPrefs.SetInt("laps", 4);
		services.signOutUser();
		Launch();
		Assert.Equal("best 4", game.highScore.text);
		Assert.False(services.isUserLoggedIn());
	}

	[Fact]
	public void TapOnOpenGroundStartsTheRun()
	{
		Launch();
		Tap(480, 270);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(1, stats.gameState);
	}

	[Fact]
	public void PlayerFollowsItsLaneForwardAndSpeedsUpTo7()
	{
		Launch();
		rival.gameObject.SetActive(false);
		Tap(480, 270);
		Run(0.5f);
		Assert.True(player.transform.position.x > 1);
		Assert.InRange(player.vel, 3.85f, 3.95f);
		// 50 seconds is 2500 frames; by then the speed must have settled at 7.7 to three decimals.
		Run(50);
		Assert.Equal(7.7f, player.vel, 3);
		Assert.InRange(Radius(player), 3.1f, 3.4f);
	}

	[Fact]
	public void TapWhileRunningChangesLane()
	{
		Launch();
		Tap(480, 270);
		// The starting tap already puts the player in the outer lane and plays the lane sound, so
		// two taps log it twice.
		Assert.InRange(Radius(player), 3.2f, 3.4f);
		Run(0.2f);
		Tap(480, 270);
		Assert.InRange(Radius(player), 2.9f, 3.1f);
		Assert.Equal(2, Count("sound: laneChange"));
	}

	[Fact]
	public void RivalsDriveTheOtherWayAndPickLanes()
	{
		Launch();
		player.gameObject.SetActive(false);
		Tap(480, 270);
		Run(0.3f);
		Assert.True(rival.transform.position.x < -1.5f);
		float low = 9, high = 0;
		// Samples every 0.25 seconds for 30 seconds; low starts above and high below any radius,
		// so the ranges show that both lanes were driven.
		for (int i = 0; i < 120; i++)
		{
			Run(0.25f);
			low = Math.Min(low, Radius(rival));
			high = Math.Max(high, Radius(rival));
		}
		Assert.InRange(low, 2.7f, 3.05f);
		Assert.InRange(high, 3.25f, 3.4f);
	}

	[Fact]
	public void EachPassThroughTheFinishCountsALap()
	{
		Launch();
		rival.gameObject.SetActive(false);
		Tap(480, 270);
		Run(6);
		Assert.Equal("1", game.score.text);
		Assert.Equal("1", game.scoreShadow.text);
		LoggedOnce("sound: point");
	}

	[Fact]
	public void CrashStopsTheCarsAndEndsTheRun()
	{
		Launch();
		Crash();
		Assert.Equal(2, stats.gameState);
		Assert.True(player.isDestroyed && rival.isDestroyed && player.particle.activeSelf);
		Assert.True(player.rigidbody.velocity.y > 0);
		LoggedOnce("sound: blast", "explosion(Clone)");
	}

	[Fact]
	public void TriesCycleAndEveryOtherCrashShowsAnInterstitial()
	{
		Launch();
		// Running totals of interstitials shown after crashes one to four; the tap at (780, 320)
		// is the play button, which restarts.
		foreach (int shown in new[] { 0, 1, 1, 2 })
		{
			Crash();
			Assert.Equal(shown, Count("interstitial shown"));
			Tap(780, 320);
		}
		Assert.Equal(4, Count("interstitial cached"));
	}

	[Fact]
	public void BestIsSavedAndPostedOnlyWhenBeaten()
	{
		Launch();
		stats.laps = 2;
		Crash();
		Tap(780, 320);
		// A lower run after a best of 2 must neither overwrite PlayerPrefs nor post again.
		stats.laps = 1;
		Crash();
		Assert.Equal(2, PlayerPrefs.GetInt("laps"));
		LoggedOnce("posted");
	}

	[Fact]
	public void PlayButtonRestartsOnlyAfterACrash()
	{
		Launch();
		Tap(480, 270);
		Tap(780, 320);
		Assert.Equal(1, stats.gameState);
		Crash();
		stats.laps = 5;
		Tap(780, 320);
		Assert.Equal(0, stats.gameState);
		Assert.Equal(0, stats.laps);
		Assert.Equal(0, Time.timeSinceLevelLoad);
	}

	[Fact]
	public void LeaderboardButtonPostsAndShowsOrSignsIn()
	{
		Launch();
		PlayerPrefs.SetInt("laps", 3);
		Tap(780, 220);
		LoggedOnce("score 3 posted", "g+ leaderBoardUI");
		services.signOutUser();
		Tap(780, 220);
		Assert.True(services.isUserLoggedIn());
	}

	[Fact]
	public void PagesOpen()
	{
		Launch();
		Tap(180, 320);
		Tap(180, 220);
		game.Policy();
		LoggedOnce("open https://play.google.com/store/apps/developer?id=", "open https://play.google.com/store/apps/details?id=", "privacy-policy");
	}

	[Fact]
	public void GooglePlusSignsIn()
	{
		Launch();
		services.signOutUser();
		// 32 pixels right of and above the texture's corner at (864, 459).
		Tap(896, 491);
		Assert.True(services.isUserLoggedIn());
	}

	[Fact]
	public void ButtonsAreIgnoredWhileRunning()
	{
		Launch();
		services.signOutUser();
		Tap(480, 270);
		Tap(780, 220);
		Tap(180, 320);
		Tap(896, 491);
		Assert.False(services.isUserLoggedIn());
		Assert.Equal(0, Count("open "));
	}

	[Fact]
	public void BackAndClosingSetTheTriedFlag()
	{
		Launch();
		Input.keysUp.Add(KeyCode.Escape);
		Frame();
		Assert.Equal(5, PlayerPrefs.GetInt("tried"));
		Assert.True(Application.hasQuit);
		PlayerPrefs.SetInt("tried", 1);
		Application.Quit();
		Assert.Equal(5, PlayerPrefs.GetInt("tried"));
	}

	[Fact]
	public void AdServiceFollowsItsObject()
	{
		Launch();
		// Only lines after the first launch count: the second Launch clears that scene, which logs
		// stopped, and builds a new one, which logs started.
		log.GetStringBuilder().Clear();
		Broadcast("OnApplicationPause", true);
		Broadcast("OnApplicationPause", false);
		Launch();
		LoggedOnce("Chartboost: paused", "Chartboost: resumed", "Chartboost: stopped", "Chartboost: started");
	}

	[Fact]
	public void InitializerActivatesPlayGamesWithThePhoneOrEditorClient()
	{
		// Cleared first, so only the level's initializer can have set the platform.
		Social.Active = null;
		Launch();
		Assert.IsType<PlayGamesPlatform>(Social.Active);
		Assert.True(services.isUserLoggedIn());
		services.signOutUser();
		Application.isEditor = true;
		// Activate with isEditor set makes a new platform, whose client refuses sign-in and logs
		// as DummyClient.
		PlayGamesPlatform.Activate();
		services.authenticateUser();
		Assert.False(services.isUserLoggedIn());
		LoggedOnce("DummyClient.Authenticate");
	}

	[Fact]
	public void SignInCalls()
	{
		Assert.Equal("g+ user not loggedIn ", services.getUserName());
		services.authenticateUser();
		Assert.Equal(Environment.UserName, services.getUserName());
		LoggedOnce("Loaded Achievement Description");
		services.signOutUser();
		Assert.False(services.isUserLoggedIn());
	}

	[Fact]
	public void LeaderboardKeepsTheBestPostedWhileSignedIn()
	{
		// Posted while signed out and not kept; later 3 does not beat 5, and the two show calls,
		// one for this board and one for all boards, each list 5.
		services.postScoreToLeaderboard("board", 9);
		services.authenticateUser();
		services.postScoreToLeaderboard("board", 5);
		services.postScoreToLeaderboard("board", 3);
		services.showSpecificLeaderBoard("board");
		services.showLeaderBoardUI();
		Assert.Equal(2, Count("leaderboard board: " + Environment.UserName + " 5"));
	}

	[Fact]
	public void UnlockedAchievementIsShown()
	{
		services.authenticateUser();
		services.unlockAchievement("achievement");
		services.showAchievementsUI();
		LoggedOnce("Achievement Unlocked!", "achievement achievement: 100%");
	}

	[Fact]
	public void SavedSlotLoadsBackAndAnUnsavedOneFails()
	{
		services.saveGameState();
		services.loadGameState(0);
		// Slot 7 was never saved, so its load fails.
		services.loadGameState(7);
		LoggedOnce("dataLoaded: some data to be saved in Google Cloud" + Environment.NewLine, "data Loading failed");
	}
}
