using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game as the example does, from a new install, and plays it.</summary>
static class Game
{
	public static StringWriter Log;

	/// <summary>A new install and a new launch: nothing saved, the statics as at start, an empty log.</summary>
	public static void New()
	{
		Engine.Reset();
		PlayerPrefs.DeleteAll();
		MenuHandling.TryConn = true;
		MenuHandling.OpenPurchase = false;
		MenuRuler.firstEnter = true;
		StageArcade.ArcadeMode = false;
		GooglePlayConnection.state = GPConnectionState.STATE_DISCONNECTED;
		Console.SetOut(Log = new StringWriter());
		Engine.sceneBuilder = Scenes.Build;
	}

	public static void Load(int level)
	{
		Engine.Load(level);
		Engine.Settle();
	}

	public static void Start(int level)
	{
		New();
		Load(level);
	}

	public static void Play(params string[] actions) { foreach (string action in actions) Example.Act(action); }

	public static T Get<T>(string name) { return Example.Find(name).GetComponent<T>(); }

	public static string Text(string name) { return Get<UILabel>(name)?.text ?? Get<TextMesh>(name).text; }

	public static bool Open(string name) { return Example.Find(name).activeInHierarchy; }

	public static int Int(string key) { return PlayerPrefs.GetInt(key); }
}
