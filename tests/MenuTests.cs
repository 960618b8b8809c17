/*
 * Drives the main menu and the bike selection menu with clicks and key presses through Game.Run.
 * It checks what the frame drew, what was logged and what PlayerPrefs holds. The main menu tests
 * cover the sliding buttons, the store and play buttons, the sound toggle kept across a restart,
 * and the exit dialog. The selection tests cover cycling the bikes, the coin locks, and starting a
 * ride.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class MainMenuTests
{
	[Fact]
	public void ButtonsSlideInOverOneSecondAndPlayLoadsTheRide()
	{
		Play.Start();
		// Before any wait, the play button starts left of the screen edge.
		Assert.True(Play.Drawn("btnPlay").rect.x < 0);
		Game.Run("wait 0.5");
		// Ease-out-quad: three quarters of the way at half time.
		Assert.InRange(Play.Drawn("btnPlay").rect.x, 31, 33);
		// After 0.5 + 0.6 = 1.1 s the slide is over, so the button rests at x 128.
		Game.Run("wait 0.6");
		Assert.Equal(128, Play.Drawn("btnPlay").rect.x);

		// Clicks are in pixels of the 1280 by 720 screen.
		Game.Run("click 300 600");
		Assert.Contains("open url https://play.google.com/store/apps/dev?id=0000000000000000000", Host.events);
		Game.Run("click 300 400");
		Assert.True(Play.Drew("Loading..."));
		Assert.Contains("ad: HideBanner", Host.events);
		Assert.Contains("load level 2", Host.events);
		Game.Run("wait 0");
		Assert.NotNull(GameObject.Find("GUI").GetComponent<GameGUI>());
	}

	[Fact]
	public void SoundToggleIsSavedAndReadBackAfterARestart()
	{
		// A fresh temp file keeps the saved prefs for the second Start without touching the
		// example's own prefs file.
		string prefs = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		Play.Start(prefs);
		Assert.True(Play.Object("BgMusic").activeSelf);
		Play.Click(60, 50);
		Assert.Equal(0, PlayerPrefs.GetInt("soundstatus"));
		Assert.False(Play.Object("BgMusic").activeSelf);
		Assert.False(GameControl.GetInstance().VolumeOn);
		// The example writes the prefs when its input ends, as Unity does on quitting.
		PlayerPrefs.Save();

		// This second Start reloads the prefs from the file, so the sound setting saved as off is
		// read back.
		Play.Start(prefs);
		Assert.False(Play.Object("BgMusic").activeSelf);
		Game.Run("wait 0");
		Assert.True(Play.Drew("btnSoundPressed"));
		Play.Click(60, 50);
		Assert.Equal(1, PlayerPrefs.GetInt("soundstatus"));
		Assert.True(Play.Object("BgMusic").activeSelf);
		File.Delete(prefs);
	}

	[Fact]
	public void EscapeOpensTheExitDialogWhereNoClosesItAndYesQuits()
	{
		Play.Start();
		Game.Run("key Escape");
		Assert.True(Play.Drew("dialog"));
		Assert.False(Play.Drew("btnPlay"));
		// The click at x 800 hits No, and the later one at x 450 hits Yes.
		Play.Click(800, 400);
		Assert.False(Play.Drew("dialog"));
		Assert.True(Play.Drew("btnPlay"));
		Game.Run("key Escape");
		Game.Run("click 450 400");
		Assert.Contains("quit", Host.events);
		Assert.True(Host.quitting);
	}
}

public class SelectionMenuTests
{
	[Fact]
	public void NextAndPreviousCycleTheBikesAndALockedBikeCannotStart()
	{
		Play.Start();
		Play.Load(1);
		Assert.True(Play.Drew("0"));
		// Clicks at x 1100 step forward through Dirt, Super and Gang. Clicks at x 100 step back
		// through Super, Dirt and Gang. With no coins, only the Gang Bike is unlocked.
		var steps = new[] {
			(1100, "Dirt Bike", "Get 1000 Coins to unlock this Bike"), (1100, "Super Bike", "Get 2000 Coins to unlock this Bike"),
			(1100, "Gang Bike", "Top Speed 180 km/h"), (100, "Super Bike", "Get 2000 Coins to unlock this Bike"),
			(100, "Dirt Bike", "Get 1000 Coins to unlock this Bike"), (100, "Gang Bike", "Top Speed 180 km/h") };
		foreach (var (x, name, status) in steps)
		{
			Play.Click(x, 400);
			Assert.True(Play.Drew(name));
			Assert.True(Play.Drew(status));
			Assert.Equal(name != "Gang Bike", Play.Drew("Locked"));
			Assert.Equal(name == "Gang Bike", Play.Drew("StartOff"));
			// The bike shown must be the active object, named without the space.
			Assert.True(GameObject.Find(name.Replace(" ", "")) != null);
		}
		// One step forward reaches the locked Dirt Bike, so its start button at y 650 loads
		// nothing. The click at x 100, y 650 goes back to the main menu.
		Play.Click(1100, 400);
		Play.Click(1100, 650);
		Assert.DoesNotContain("load level 2", Host.events);
		Play.Click(100, 650);
		Assert.Contains("load level 0", Host.events);
	}

	[Fact]
	public void ABikeWithEnoughCoinsStartsTheRideOnThatBike()
	{
		Play.Start();
		PlayerPrefs.SetString(GameControl.FIRST_START_KEY, "false");
		PlayerPrefs.SetInt(GameControl.COINS_KEY, 1500);
		Play.Load(1);
		Assert.True(Play.Drew("1500"));
		// Two steps back from Gang reach Super, then Dirt. 1500 coins are enough for Dirt's 1000
		// but not for Super's 2000.
		Play.Click(100, 400);
		Assert.True(Play.Drew("Get 2000 Coins to unlock this Bike"));
		Play.Click(100, 400);
		Assert.True(Play.Drew("Top Speed 150 km/h"));
		Game.Run("click 1100 650");
		Assert.True(Play.Drew("Loading..."));
		Game.Run("wait 0");
		Assert.NotNull(GameObject.Find("DirtBike").rigidbody);
		Assert.True(Play.Drew("SpeedMeterCowboy"));
	}
}
