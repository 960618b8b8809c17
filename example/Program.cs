// The start: does the host's part that the Unity player would do. It builds the game's three
// scenes in code, runs frames of the engine stand-in and feeds them the commands read from
// standard input, then prints what the last frame drew and what happened.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Game
{
	public const string Usage = "commands: click X Y, key Escape, touch X Y, release, wait SECONDS, crash SPEED";

	// Where GameGUI looks for the hips of the ridden bike's ragdoll.
	static readonly Dictionary<string, string> Ragdolls = new Dictionary<string, string> {
		["GangBike"] = "OutLawBikerRagdoll(Clone)/outlawbiker_character_Hips",
		["SuperBike"] = "SuperRiderRagdoll(Clone)/skeleton_Biker_Character_Reference/skeleton_Biker_Character_Hips",
		["DirtBike"] = "CowboyRagdoll(Clone)/cowboy_character_Reference/cowboy_character_Hips" };

	public static void Start(string prefsFile)
	{
		Host.Start(prefsFile, Build);
		Host.Frame();
	}

	public static void Build(int level)
	{
		if (level == 0)
		{
			var menu = new GameObject("MainMenu").AddComponent<MainMenuScript>();
			menu.BgMusic = new GameObject("BgMusic");
			menu.BgMusic.AddComponent<AudioSource>();
			menu.BackgroundTexture = new GameObject("Background").AddComponent<GUITexture>();
		}
		else if (level == 1)
		{
			var selection = new GameObject("SelectionMenu").AddComponent<SelectionMenuScript>();
			new GameObject("plate");
			selection.GangBike = new GameObject("GangBike");
			selection.SuperBike = new GameObject("SuperBike");
			selection.DirtBike = new GameObject("DirtBike");
			selection.SuperBike.SetActive(false);
			selection.DirtBike.SetActive(false);
		}
		else if (level == 2)
		{
			GameControl.GetInstance().isCrashed = false;
			var bike = new GameObject(GameControl.PlayerBike).AddComponent<Rigidbody>();
			bike.velocity = Vector3.forward * GameControl.GetInstance().NormalSpeed;
			new GameObject("Camera").AddComponent<CameraSmoothFollow>();
			for (int i = 1; i <= 20; i++)
			{
				var coin = new GameObject("Coin" + i);
				coin.transform.position = new Vector3(0, 0, 50 * i);
				coin.AddComponent<AudioSource>();
				coin.AddComponent<CoinCollisionDetection>();
			}
			var waypoints = new GameObject("Waypoints");
			for (int i = 1; i <= 3; i++)
			{
				var point = new GameObject("Waypoint" + i).transform;
				point.position = new Vector3(10, 0, 100 * i);
				point.parent = waypoints.transform;
			}
			waypoints.AddComponent<DrawWaypointGizmos_Script>();
			var music = new GameObject("Music");
			music.AddComponent<AudioSource>();
			new GameObject("GUI").AddComponent<GameGUI>().bgmusic = music;
		}
	}

	/// <summary>The bike hits something: it stops, and its rider's ragdoll flies on with its hips at this speed.</summary>
	static void Crash(float speed)
	{
		GameControl.GetInstance().isCrashed = true;
		var bike = GameObject.Find(GameControl.PlayerBike);
		bike.rigidbody.velocity = Vector3.zero;
		Transform part = null;
		foreach (string name in Ragdolls[GameControl.PlayerBike].Split('/'))
		{
			var next = new GameObject(name).transform;
			next.position = bike.transform.position;
			next.parent = part;
			part = next;
		}
		part.gameObject.AddComponent<Rigidbody>().velocity = Vector3.forward * speed;
	}

	/// <summary>Runs one command: one frame, or as many as `wait` asks for.</summary>
	public static void Run(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		float Number(int i) { return float.Parse(words[i], CultureInfo.InvariantCulture); }
		int frames = 1;
		switch (words.FirstOrDefault())
		{
			case "click": Input.click = new Vector2(Number(1), Number(2)); break;
			case "key": Input.keyDown = Enum.Parse<KeyCode>(words[1]); break;
			case "touch": Input.touches = new[] { new Touch { position = new Vector2(Number(1), Number(2)), phase = TouchPhase.Began } }; break;
			case "release":
				for (int i = 0; i < Input.touches.Length; i++)
					Input.touches[i].phase = TouchPhase.Ended;
				break;
			case "wait": frames = Math.Max(1, (int)Math.Round(Number(1) / Host.Step)); break;
			case "crash": Crash(Number(1)); break;
			default: Console.WriteLine(Usage); return;
		}
		for (int i = 0; i < frames; i++)
			Host.Frame();
	}

	static void Print()
	{
		foreach (Drawing drawing in Host.drawn)
			Console.WriteLine("  " + drawing);
		foreach (string happened in Host.events)
			Console.WriteLine("> " + happened);
		Host.events.Clear();
	}

	public static void Main()
	{
		Start(Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt"));
		Console.WriteLine(Usage);
		Print();
		string line;
		while (!Host.quitting && (line = Console.ReadLine()) != null)
		{
			try { Run(line); }
			catch (Exception e) { Console.WriteLine(e.Message); }
			Print();
		}
		// Unity writes the player prefs when the player quits.
		PlayerPrefs.Save();
	}
}
