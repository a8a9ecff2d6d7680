/*
 * Carries two atlas textures and their name-to-rectangle maps into the injected IAtlasProvider.
 * WithAtlases stores the four values and returns the command itself so calls can be chained.
 * Execute then passes them unchanged to SetAtlases, so calling Execute before WithAtlases passes
 * null for all four.
 */
using System.Collections.Generic;
using Svelto.IoC;
using UnityEngine;

internal sealed class ApplyAtlasCommand : Svelto.Command.ICommand
{
	private Texture2D firstAtlas;

	private IDictionary<string, Rect> firstRects;

	private Texture2D secondAtlas;

	private IDictionary<string, Rect> secondRects;

	private IAtlasProvider atlasRenderer;

	public ApplyAtlasCommand()
	{
	}

	[Inject] internal IAtlasProvider AtlasRenderer { private get { return atlasRenderer; } set { atlasRenderer = value; } }

	public Svelto.Command.ICommand WithAtlases(Texture2D atlas, IDictionary<string, Rect> rects, Texture2D otherAtlas, IDictionary<string, Rect> otherRects)
	{
		firstAtlas = atlas;
		firstRects = rects;
		secondAtlas = otherAtlas;
		secondRects = otherRects;
		return this;
	}

	public void Execute()
	{
		AtlasRenderer.SetAtlases(firstAtlas, firstRects, secondAtlas, secondRects);
	}
}
