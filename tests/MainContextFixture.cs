using System;
using UnityEngine;

// Starts the program as the example does: the main scene (example/MainScene.cs) with its server answers, then frames
// until GameBootstrap's start-up sequence has finished.
public sealed class MainContextFixture : IDisposable
{
	internal readonly MainCompositionRoot root;

	public MainContextFixture()
	{
		EngineHost.Reset();
		Utility.Console.BatchLog = false;
		root = MainScene.Load();
		if (!EngineHost.RunUntil(() => Utility.Console.BatchLog, 600))
			throw new InvalidOperationException("The main context's start-up did not finish");
	}

	public void Dispose()
	{
		EngineHost.Reset();
	}
}
