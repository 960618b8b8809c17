/*
 * Checks the score-server part of GameGUI against the in-memory ScoreServer: sending scores and
 * keeping the overall best, creating and reading players, and the connection check. Each test sets
 * up through Play, starts the GUI's coroutines itself, and then runs frames with Game.Run so the
 * coroutines can resume and finish.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

public class LeaderboardTests
{
	static GameGUI Gui { get { return GameObject.Find("GUI").GetComponent<GameGUI>(); } }

	[Fact]
	public void ARideStoresTheOverallBestAndGameOverShowsIt()
	{
		Play.Ride();
		GameControl.score = 120;
		Gui.StartCoroutine(Gui.SendScore("ann"));
		GameControl.score = 300;
		Gui.StartCoroutine(Gui.SendScore("bob"));
		Play.Load(2);
		Assert.Equal("bob", PlayerPrefs.GetString(GameControl.GAME_BESTSCORED_PLAYER_KEY));
		Assert.Equal(300, PlayerPrefs.GetInt(GameControl.GAME_BESTSCORE_KEY));
		// crash 0 sets the crash flag, and wait 2.5 runs 2.5 / (1/60) = 150 frames, which is when
		// the game-over screen is expected to show the stored best.
		Game.Run("crash 0");
		Game.Run("wait 2.5");
		Assert.True(Play.Drew("Over All Top Score : 300"));
	}

	[Fact]
	public void WithNoScoresTheStoredBestStays()
	{
		Play.Start();
		PlayerPrefs.SetInt(GameControl.GAME_BESTSCORE_KEY, 40);
		Play.Load(2);
		Assert.DoesNotContain(Host.events, e => e.StartsWith("NullReferenceException"));
		Assert.Equal(40, PlayerPrefs.GetInt(GameControl.GAME_BESTSCORE_KEY));
	}

	[Fact]
	public void CreatePlayerStoresTheCreatedNameAndATakenNameAsksForAnother()
	{
		Play.Ride();
		// Registering ann on the server first makes CreatePlayer find the name taken.
		ScoreServer.Answer("createPlayer", new Dictionary<string, string> { ["username"] = "ann", ["score"] = "0" });
		Gui.StartCoroutine(Gui.CreatePlayer("ann"));
		// wait 0 still runs one frame, because Run keeps at least one. That frame lets the
		// coroutine resume past its request.
		Game.Run("wait 0");
		Assert.True(Play.Drew("GameOverBg"));
		// lblString is private, so it is read by reflection.
		Assert.Equal("ann already exists enter another name.", typeof(GameGUI).GetField("lblString", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Gui));
		Assert.False(PlayerPrefs.HasKey(GameControl.PLAYER_NAME_KEY) || PlayerPrefs.HasKey(GameControl.PLAYER_EXISTS_KEY));

		Gui.StartCoroutine(Gui.CreatePlayer("bob"));
		Game.Run("wait 0");
		Assert.Equal("bob", PlayerPrefs.GetString(GameControl.PLAYER_NAME_KEY));
		Assert.Equal(1, PlayerPrefs.GetInt(GameControl.PLAYER_EXISTS_KEY));
	}

	[Fact]
	public void GetPlayerCompletesAndPrintsTheAnswer()
	{
		Play.Ride();
		Gui.StartCoroutine(Gui.CreatePlayer("DefaultPlayer"));
		Gui.StartCoroutine(Gui.GetPlayer());
		Game.Run("wait 0");
		Assert.Contains("request completed!: <player username=\"DefaultPlayer\" score=\"0\"/>", Host.events);
	}

	[Fact]
	public void CheckInternetAnswersFromTheMachinesAddress()
	{
		Play.Ride();
		// The expected result depends on whether this machine has a non-loopback IPv4 address.
		Assert.Equal(Network.player.ipAddress != "0.0.0.0", Gui.CheckInternet());
	}
}
