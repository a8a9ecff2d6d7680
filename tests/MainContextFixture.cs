using System;
using UnityEngine;

// Builds the program as the main scene does: a GameObject holding MainContext, then a frame so the context starts.
public sealed class MainContextFixture : IDisposable
{
	internal readonly MainCompositionRoot root;

	public MainContextFixture()
	{
		EngineHost.Reset();
		new GameObject("MainContext").AddComponent<MainContext>();
		EngineHost.RunFrame();
		root = MainCompositionRoot.current;
	}

	public void Dispose()
	{
		EngineHost.Reset();
	}
}
