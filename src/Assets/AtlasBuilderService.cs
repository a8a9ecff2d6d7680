using System.Collections.Generic;
using UnityEngine;

// The sprite table built from an atlas and its overlay: each sprite's texture and place; an overlay sprite replaces the
// atlas sprite of the same name.
internal sealed class AtlasBuilderService
{
	internal readonly Dictionary<string, KeyValuePair<Texture2D, Rect>> sprites = new Dictionary<string, KeyValuePair<Texture2D, Rect>>();

	public void Build(Texture2D atlasTexture, IDictionary<string, Rect> atlasRects, Texture2D overlayTexture, IDictionary<string, Rect> overlayRects)
	{
		// Cleared first, so a name missing from both the new atlas and the new overlay does not
		// survive from an earlier build.
		sprites.Clear();
		foreach (KeyValuePair<string, Rect> sprite in atlasRects)
			sprites[sprite.Key] = new KeyValuePair<Texture2D, Rect>(atlasTexture, sprite.Value);
		// The overlay goes in after the atlas, so a name in both gets the overlay's texture and
		// rect.
		foreach (KeyValuePair<string, Rect> sprite in overlayRects)
			sprites[sprite.Key] = new KeyValuePair<Texture2D, Rect>(overlayTexture, sprite.Value);
	}
}
