/*
 * Tests that drive the riding scene through Game.Run command strings and Play helpers, then check
 * GameControl's static fields, the Host event log, what the last frame drew, and PlayerPrefs. Each
 * test first calls Play.Ride, which clears the GameControl singleton, resets its data and loads
 * scene 2, so no test depends on another's run. Because that state is static, the assembly turns
 * off parallel test runs.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RideTests
{
	[Fact]
	public void HudShowsScoreCoinsTheBikesDialAndTheNeedleFromItsSpeed()
	{
		Play.Ride();
		GameControl.score = 120;
		GameControl.coins = 9;
		GameObject.Find("GangBike").rigidbody.velocity = Vector3.forward * 200;
		Game.Run("wait 0");
		foreach (string what in new[] { "120", "9", "SpeedMeterHarley", "Pause", "Camera", "Boost", "BarGreen", "BarFrame" })
			Assert.True(Play.Drew(what), what);
		// The needle's angle is 0.78 degrees per unit of speed, offset by -140: at speed 200 it is
		// 200 * 0.78 - 140 = 16.
		Assert.Equal(200 * 0.78f - 140, Play.Drawn("Needle").angle, 3);
	}

	[Fact]
	public void HoldingBoostTakesTopSpeedAndFillsTheBarUntilTheFingerLifts()
	{
		Play.Ride();
		// A touch on the left of the screen doesn't boost; only the touch at (1100, 200) does.
		Game.Run("touch 100 600");
		Assert.False(GameControl.isBoosted);
		Game.Run("release");
		Game.Run("touch 1100 200");
		Assert.True(GameControl.isBoosted);
		Assert.Equal(GameControl.GetInstance().TopSpeed, GameControl.GetInstance().Speed);
		Assert.True(Play.Drew("BoostSelected"));
		// While boosting, the green bar starts at height 1.2. After three and after six seconds it
		// turns brown and then red.
		Assert.Equal(1.2f, Play.Drawn("BarGreen").rect.height, 3);
		Game.Run("wait 3");
		Assert.True(Play.Drew("BarBrown"));
		Game.Run("wait 3");
		Assert.True(Play.Drew("BarRed"));

		Game.Run("release");
		Assert.False(GameControl.isBoosted);
		Assert.Equal(GameControl.GetInstance().NormalSpeed, GameControl.GetInstance().Speed);
		Assert.Equal(100, GameObject.Find("GangBike").rigidbody.velocity.z);
		Assert.True(Play.Drew("Boost"));
		// Once the finger lifts, the bar is back at 0.29 * 720 = 208.8 and the bike's z velocity
		// is 100.
		Assert.Equal(0.29f * 720, Play.Drawn("BarGreen").rect.height, 3);
	}

	[Fact]
	public void RiderCollectsACoinOnceAndACoinPassedBy25IsHidden()
	{
		Play.Ride();
		var stray = new GameObject("Stray");
		stray.transform.position = new Vector3(20, 0, 10);
		stray.AddComponent<AudioSource>();
		stray.AddComponent<CoinCollisionDetection>();
		// Half a second of riding collects three coins worth 50 points. The stray coin isn't
		// counted and ends inactive.
		Game.Run("wait 0.5");
		Assert.Equal(3, GameControl.coins);
		Assert.Equal(50, GameControl.score);
		Assert.True(Play.Drew("3") && Play.Drew("50"));
		var coin = Play.Object("Coin1");
		Assert.True(coin.GetComponent<AudioSource>().isPlaying);
		// Coin1 stays active while its sound plays and is hidden half a second later.
		Assert.True(coin.activeSelf);
		Assert.False(stray.activeSelf);
		Game.Run("wait 0.5");
		Assert.False(coin.activeSelf);
	}

	[Fact]
	public void PauseStopsTimeAndShowsItsAdsOnceUntilResumeOrEscape()
	{
		Play.Ride();
		// (60, 100) is the pause button, and (600, 340) in the dialog resumes.
		Play.Click(60, 100);
		Assert.Equal(0, Time.timeScale);
		Assert.True(AudioListener.pause);
		Assert.True(Play.Drew("PauseDlgBg"));
		Assert.False(Play.Drew("Pause"));
		Game.Run("wait 1");
		// The banner and interstitial each count once, even after a second of frames with the
		// dialog open.
		Assert.Equal(1, Play.Count("ad: ShowBanner"));
		Assert.Equal(1, Play.Count("ad: HZInterstitialAd.Show"));
		Play.Click(600, 340);
		Assert.Equal(1, Time.timeScale);
		Assert.False(AudioListener.pause);
		Assert.True(Play.Drew("Pause"));

		// With the volume off, resuming by Escape leaves the audio paused, while time runs again.
		GameControl.GetInstance().VolumeOn = false;
		Game.Run("key Escape");
		Game.Run("wait 0");
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(2, Play.Count("ad: HZInterstitialAd.Show"));
		Game.Run("key Escape");
		Assert.Equal(1, Time.timeScale);
		Assert.True(AudioListener.pause);
	}

	[Fact]
	public void PauseMenuAndRestartResetTheRunAndLoadTheirScenes()
	{
		// Each pair is a dialog button's y and the scene it loads: 460 loads scene 1, and 580
		// reloads the ride, scene 2.
		foreach (var (y, level) in new[] { (460, 1), (580, 2) })
		{
			Play.Ride();
			Game.Run("wait 0.5");
			Play.Click(60, 100);
			Play.Click(600, y);
			Assert.Contains("load level " + level, Host.events);
			Assert.Equal(0, GameControl.coins);
			Assert.Equal(0, GameControl.score);
			Assert.Equal(1, Time.timeScale);
		}
	}

	[Fact]
	public void CameraFollowsTheRiderAndItsButtonCyclesTheViewsUntilACrash()
	{
		Play.Ride();
		var camera = GameObject.Find("Camera").GetComponent<CameraSmoothFollow>();
		var bike = GameObject.Find("GangBike").transform;
		// Each click moves to the next view. The third view has height 5, and after a crash a
		// click keeps it there.
		foreach (var (height, distance, ahead) in new[] { (20f, 10f, 0f), (3.5f, -0.1f, 50f), (5f, 10f, 0f) })
		{
			Play.Click(1150, 130);
			Assert.Equal((height, distance, ahead), (camera.height, camera.distance, camera.TransformPosZ));
			Assert.Equal(height, camera.transform.position.y, 3);
			// The camera sits distance behind the bike. With -0.1 it is 0.1 ahead of the bike.
			Assert.Equal(bike.position.z - distance, camera.transform.position.z, 3);
		}
		Game.Run("crash 0");
		Play.Click(1150, 130);
		Assert.Equal(5, camera.height);
	}

	[Fact]
	public void GameOverOpensTwoSecondsAfterTheRiderStopsAndMenuSavesTheCoins()
	{
		Play.Ride();
		PlayerPrefs.SetString(GameControl.FIRST_START_KEY, "false");
		PlayerPrefs.SetInt(GameControl.COINS_KEY, 100);
		PlayerPrefs.SetInt(GameControl.BEST_SCORE_KEY, 20);
		Game.Run("wait 0.5");
		// A crash at speed 0 stops the rider. The dialog isn't drawn at 1.5 s but is at 2.5 s, so
		// the delay is about two seconds.
		Game.Run("crash 0");
		Game.Run("wait 1.5");
		Assert.False(Play.Drew("GameOverBg"));
		Game.Run("wait 1");
		Assert.Equal(0, Time.timeScale);
		foreach (string what in new[] { "GameOverBg", "Coins Collected : 3", "Score : 50", "Player Top Score : 50", "Over All Top Score : 0" })
			Assert.True(Play.Drew(what), what);
		// The run's score of 50 beats the stored best of 20, so it is saved.
		Assert.Equal(50, PlayerPrefs.GetInt(GameControl.BEST_SCORE_KEY));
		Game.Run("key Escape");
		Game.Run("wait 0");
		// Escape on the game-over screen opens no pause dialog.
		Assert.False(Play.Drew("PauseDlgBg"));
		Assert.Equal(1, Play.Count("ad: ShowAdmobInterstitial"));
		Assert.Equal(1, Play.Count("ad: ShowBanner"));

		Play.Click(400, 580);
		Assert.Contains("load level 1", Host.events);
		// The menu adds the run's 3 coins to the stored 100, giving 103.
		Assert.Equal(103, PlayerPrefs.GetInt(GameControl.COINS_KEY));
		Assert.Equal(0, GameControl.coins);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void GameOverOpensAfterTenSecondsWhileTheRiderKeepsMovingAndRestartRidesAgain()
	{
		Play.Ride();
		PlayerPrefs.SetInt(GameControl.BEST_SCORE_KEY, 500);
		Game.Run("wait 0.5");
		// A crash at speed 5 keeps the rider moving. Game over appears only between 9.5 s and 10.5
		// s after the crash.
		Game.Run("crash 5");
		Game.Run("wait 9.5");
		Assert.False(Play.Drew("GameOverBg"));
		Game.Run("wait 1");
		Assert.True(Play.Drew("Player Top Score : 500"));
		Play.Click(800, 580);
		Assert.Contains("load level 2", Host.events);
		Assert.Equal(3, PlayerPrefs.GetInt(GameControl.COINS_KEY));
		// The run's 50 is below the stored best of 500, which stays unchanged.
		Assert.Equal(500, PlayerPrefs.GetInt(GameControl.BEST_SCORE_KEY));
		Assert.False(GameControl.GetInstance().isCrashed);
	}

	[Fact]
	public void WaypointGizmosDrawASphereAtTheObjectAndEachChild()
	{
		Play.Ride();
		var spheres = Host.drawn.Where(d => d.kind == "sphere").Select(d => d.what);
		// The spheres come in order: the object at the origin first, then its children 100 apart
		// along z.
		Assert.Equal(new[] { "(0, 0, 0) radius 1", "(10, 0, 100) radius 1", "(10, 0, 200) radius 1", "(10, 0, 300) radius 1" }, spheres);
	}
}
