using System;
using GameServer;
using UnityEngine;

// Starts the program as the example does: the main scene (example/MainScene.cs) with its server answers, then frames
// until GameBootstrap's start-up sequence has finished.
public sealed class MainContextFixture : IDisposable
{
	internal readonly MainCompositionRoot root;

	public MainContextFixture()
	{
		EngineHost.Reset();
		root = Start();
	}

	// Loads the main scene with the web services' answers that answers sets over the scene's, does before's work before
	// the first frame, and runs its start-up to the end; as in a new run, the server's cube data is not cached yet and no
	// error dialog waits.
	internal static MainCompositionRoot Start(Action<Server> answers = null, Action<MainCompositionRoot> before = null)
	{
		// BatchLog turns true when start-up finishes. It is cleared so the wait below can't see a
		// previous run's value.
		Utility.Console.BatchLog = false;
		// The cube data cache is static and outlives scenes.
		new CubeDataRequest().ClearCache();
		ErrorDialogueService.ResetPendingActions();
		MainCompositionRoot root = MainScene.Load(answers);
		if (before != null) before(root);
		// After 600 frames this throws, so a stuck start-up fails the whole fixture with a named
		// cause.
		if (!EngineHost.RunUntil(() => Utility.Console.BatchLog, 600))
			throw new InvalidOperationException("The main context's start-up did not finish");
		return root;
	}

	public void Dispose()
	{
		EngineHost.Reset();
	}
}
