using System;
using UnityEngine;

// Builds the program as the main scene does: a GameObject holding MainContext, then frames so the context starts and
// the start-up sequence has sent its first requests.
public sealed class MainContextFixture : IDisposable
{
	internal readonly MainCompositionRoot root;

	public MainContextFixture()
	{
		EngineHost.Reset();
		new GameObject("MainContext").AddComponent<MainContext>();
		EngineHost.RunFrames(3);
		root = MainCompositionRoot.current;
	}

	public void Dispose()
	{
		EngineHost.Reset();
	}
}
