using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The stand-in engine's state is static: one test at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>Each test starts the engine anew and reads what the game logs.</summary>
public abstract class EngineTest : IDisposable
{
	protected readonly StringWriter log = new StringWriter ();
	readonly TextWriter console = Console.Out;

	protected EngineTest ()
	{
		Host.Reset ();
		Console.SetOut (log);
	}

	public void Dispose ()
	{
		Console.SetOut (console);
	}

	protected static T Make<T> (string name) where T : Component, new()
	{
		return new GameObject (name).AddComponent<T> ();
	}

	protected static void Near (Vector3 expected, Vector3 actual)
	{
		Assert.Equal (expected.x, actual.x, 3);
		Assert.Equal (expected.y, actual.y, 3);
		Assert.Equal (expected.z, actual.z, 3);
	}

	// The lawn game, through the example's scenes, as a player plays it.
	protected static GameManager manager { get { return Scenes.manager; } }

	protected static GameObject player { get { return Scenes.purchase.gameObject; } }

	protected static void StartGame ()
	{
		Scenes.AddToBuild ();
		Host.Load (0);
		Host.Run (0.1f);
	}

	protected static void EnterLevel (int level)
	{
		Host.Use (Scenes.playButton);
		Host.Trigger ("OnTriggerStay", player, Scenes.entries [level - 1].gameObject);
		Host.Use (Scenes.startButton);
		Host.Run (2.1f);
	}

	protected static void Cut (int pieces, string tag = "Grass")
	{
		var mower = manager.lawnMowers.First (m => m.activeSelf);
		foreach (var piece in GameObject.FindGameObjectsWithTag (tag).Take (pieces))
			Host.Trigger ("OnTriggerEnter", mower, piece);
		Host.Step (1 / 60f);
	}
}
