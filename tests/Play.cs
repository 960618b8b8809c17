using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine stand-in and GameControl are static, as in Unity: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the example as a new process would, and reads what its last frame drew.</summary>
static class Play
{
	public static void Start(string prefsFile = null)
	{
		typeof(GameControl).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		GameControl.GetInstance().ResetGameData();
		GameControl.PlayerBike = "GangBike";
		GameControl.isBoosted = false;
		Game.Start(prefsFile);
	}

	/// <summary>Loads the scene at the end of this frame and runs the new scene's first frame.</summary>
	public static void Load(int level)
	{
		Application.LoadLevel(level);
		Game.Run("wait 0");
		Game.Run("wait 0");
	}

	public static void Ride()
	{
		Start();
		Load(2);
	}

	/// <summary>A click, then a frame that draws what it changed.</summary>
	public static void Click(int x, int y)
	{
		Game.Run("click " + x + " " + y);
		Game.Run("wait 0");
	}

	public static bool Drew(string what) { return Host.drawn.Any(d => d.what == what); }
	public static Drawing Drawn(string what) { return Host.drawn.Single(d => d.what == what); }
	public static int Count(string happened) { return Host.events.Count(e => e == happened); }
	public static GameObject Object(string name) { return Host.objects.Find(o => o.name == name); }
}
